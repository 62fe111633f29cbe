-- Stand-in for the clipping provider's database (dbAdvise), which the real system reaches on the
-- provider's SQL Server through ImportaPublicacao's four provider logins. It is not the
-- provider's schema: it holds only what ImportaPublicacao.ListarExportacaoPublicacao* read.
-- TbPublicacao has the columns of DsExportaPublicacao.TbPublicacao plus Login, the provider
-- login (advise_user1..4) that owns each publication; spIntegracaoPublicacoes returns the
-- calling login's publications of the period asked. Loaded by stubs/start into dbAdvise.

CREATE TABLE IF NOT EXISTS TbPublicacao (
    IDPublicacao INT AUTO_INCREMENT PRIMARY KEY,
    Login VARCHAR(80) NOT NULL,
    DataPublicacao DATETIME NOT NULL,
    NumeroProcesso VARCHAR(50),
    ProcessoPublicacao VARCHAR(100),
    NomeVinculo VARCHAR(100),
    OABNumero VARCHAR(20),
    EdicaoDiario INT,
    DescricaoDiario VARCHAR(100),
    PaginaInicial INT,
    PaginaFinal INT,
    CidadePublicacao VARCHAR(100),
    OrgaoDescricao VARCHAR(100),
    VaraDescricao VARCHAR(100),
    DespachoPublicacao TEXT,
    CodPublicacao VARCHAR(20),
    DataDivulgacao DATETIME,
    KEY (Login, DataPublicacao)
);

DELETE FROM TbPublicacao;
-- Each login has two publications in March 2020 and one in April 2020, so a test asking
-- 01/03/2020..31/03/2020 gets two rows of its own login and none of the others.
INSERT INTO TbPublicacao (Login, DataPublicacao, NumeroProcesso, ProcessoPublicacao, NomeVinculo, OABNumero,
    EdicaoDiario, DescricaoDiario, PaginaInicial, PaginaFinal, CidadePublicacao, OrgaoDescricao, VaraDescricao,
    DespachoPublicacao, CodPublicacao, DataDivulgacao) VALUES
('advise_user1', '2020-03-02', '0001001-11.2020.8.26.0001', 'Proc. 0001001-11.2020.8.26.0001', 'Evtator Advocacia', '100001', 3001, 'DJE - Caderno Judicial', 10, 11, 'Sao Paulo', 'Tribunal de Justica', '1a Vara da Fazenda Publica', 'Intime-se a Municipalidade para manifestacao.', 'EVT-0001', '2020-03-01'),
('advise_user1', '2020-03-16', '0001002-22.2020.8.26.0001', 'Proc. 0001002-22.2020.8.26.0001', 'Evtator Advocacia', '100001', 3011, 'DJE - Caderno Judicial', 40, 40, 'Sao Paulo', 'Tribunal de Justica', '2a Vara da Fazenda Publica', 'Vista a Fazenda pelo prazo legal.', 'EVT-0002', '2020-03-13'),
('advise_user1', '2020-04-06', '0001003-33.2020.8.26.0001', 'Proc. 0001003-33.2020.8.26.0001', 'Evtator Advocacia', '100001', 3025, 'DJE - Caderno Judicial', 7, 8, 'Sao Paulo', 'Tribunal de Justica', '1a Vara da Fazenda Publica', 'Sentenca publicada.', 'EVT-0003', '2020-04-03'),
('advise_user2', '2020-03-04', '0002001-11.2020.8.26.0002', 'Proc. 0002001-11.2020.8.26.0002', 'Rennevik Assessoria', '200002', 3003, 'DJE - Caderno Judicial', 21, 22, 'Osasco', 'Tribunal de Justica', 'Vara da Fazenda de Osasco', 'Manifeste-se o Municipio sobre o laudo.', 'REN-0001', '2020-03-03'),
('advise_user2', '2020-03-20', '0002002-22.2020.8.26.0002', 'Proc. 0002002-22.2020.8.26.0002', 'Rennevik Assessoria', '200002', 3015, 'DJE - Caderno Judicial', 55, 56, 'Osasco', 'Tribunal de Justica', '1a Vara Civel de Osasco', 'Designada audiencia de conciliacao.', 'REN-0002', '2020-03-19'),
('advise_user2', '2020-04-14', '0002003-33.2020.8.26.0002', 'Proc. 0002003-33.2020.8.26.0002', 'Rennevik Assessoria', '200002', 3031, 'DJE - Caderno Judicial', 9, 9, 'Osasco', 'Tribunal de Justica', '1a Vara Civel de Osasco', 'Recurso recebido no efeito devolutivo.', 'REN-0003', '2020-04-13'),
('advise_user3', '2020-03-05', '0003001-11.2020.8.26.0003', 'Proc. 0003001-11.2020.8.26.0003', 'Elvitec Juridico', '300003', 3004, 'DJE - Caderno Judicial', 30, 31, 'Itapevi', 'Tribunal de Justica', 'Vara da Fazenda de Itapevi', 'Cite-se o Municipio de Itapevi.', 'ELV-0001', '2020-03-04'),
('advise_user3', '2020-03-25', '0003002-22.2020.8.26.0003', 'Proc. 0003002-22.2020.8.26.0003', 'Elvitec Juridico', '300003', 3018, 'DJE - Caderno Judicial', 12, 12, 'Itapevi', 'Tribunal de Justica', '2a Vara de Itapevi', 'Especifiquem as partes as provas.', 'ELV-0002', '2020-03-24'),
('advise_user3', '2020-04-20', '0003003-33.2020.8.26.0003', 'Proc. 0003003-33.2020.8.26.0003', 'Elvitec Juridico', '300003', 3035, 'DJE - Caderno Judicial', 70, 71, 'Itapevi', 'Tribunal de Justica', 'Vara da Fazenda de Itapevi', 'Arquivem-se os autos.', 'ELV-0003', '2020-04-17'),
('advise_user4', '2020-03-09', '0004001-11.2020.8.26.0004', 'Proc. 0004001-11.2020.8.26.0004', 'Talrefen Advogados', '400004', 3006, 'DJE - Caderno Judicial', 15, 16, 'Jandira', 'Tribunal de Justica', 'Vara da Fazenda de Jandira', 'Expeca-se oficio requisitorio.', 'TAL-0001', '2020-03-06'),
('advise_user4', '2020-03-31', '0004002-22.2020.8.26.0004', 'Proc. 0004002-22.2020.8.26.0004', 'Talrefen Advogados', '400004', 3022, 'DJE - Caderno Judicial', 44, 45, 'Jandira', 'Tribunal de Justica', '1a Vara de Jandira', 'Ciencia do retorno dos autos.', 'TAL-0002', '2020-03-30'),
('advise_user4', '2020-04-01', '0004003-33.2020.8.26.0004', 'Proc. 0004003-33.2020.8.26.0004', 'Talrefen Advogados', '400004', 3023, 'DJE - Caderno Judicial', 3, 4, 'Jandira', 'Tribunal de Justica', 'Vara da Fazenda de Jandira', 'Homologo o acordo.', 'TAL-0003', '2020-03-31');

DELIMITER $$

-- chrAcao 'S' (selecionar): the calling login's publications whose DataPublicacao falls on a day
-- from dteDataInicial to dteDataFinal, both days included, oldest first. The caller is the
-- session's login (USER(), which stays the client's login inside this definer procedure).
CREATE OR REPLACE PROCEDURE spIntegracaoPublicacoes(
    IN chrAcao CHAR(1),
    IN dteDataInicial DATETIME,
    IN dteDataFinal DATETIME)
BEGIN
    IF chrAcao <> 'S' THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'spIntegracaoPublicacoes: acao desconhecida';
    END IF;
    SELECT p.DataPublicacao, p.NumeroProcesso, p.ProcessoPublicacao, p.NomeVinculo, p.OABNumero,
           p.EdicaoDiario, p.DescricaoDiario, p.PaginaInicial, p.PaginaFinal, p.CidadePublicacao,
           p.OrgaoDescricao, p.VaraDescricao, p.DespachoPublicacao, p.CodPublicacao, p.DataDivulgacao
      FROM TbPublicacao p
     WHERE p.Login = SUBSTRING_INDEX(USER(), '@', 1)
       AND p.DataPublicacao >= DATE(dteDataInicial)
       AND p.DataPublicacao < DATE(dteDataFinal) + INTERVAL 1 DAY
     ORDER BY p.DataPublicacao, p.IDPublicacao;
END$$

DELIMITER ;
