-- Procedures of src/Usuario.cs, in the order the class calls them.
-- Users log in by municipality, login and password (passwords stored and compared as sent);
-- Ativa = 'SIM' / 'NAO'. Lookups of a missing user leave their output NULL ('' in the caller),
-- IDs come back 0.
DELIMITER $$

-- PegaSecretariaUsuario: the user's secretariat
CREATE OR REPLACE PROCEDURE ju_PegaSecretariaUsuario(IN intIDUsuario INT, OUT strRetorno VARCHAR(200))
BEGIN
    SET strRetorno = (SELECT u.Secretaria FROM TbUsuarioJU u WHERE u.IDUsuario = intIDUsuario);
END $$

-- PegaPermissaoReceberPorOutrosUsuarios: whether this user may receive processes sent to other users
-- (no method sets it: IncluirUsuario registers 'NAO')
CREATE OR REPLACE PROCEDURE ju_PegaPermissaoReceberEnviar(IN intIDUsuario INT, OUT strRetorno VARCHAR(5))
BEGIN
    SET strRetorno = (SELECT u.PermiteReceber FROM TbUsuarioJU u WHERE u.IDUsuario = intIDUsuario);
END $$

-- PegaPermissaoCartorio: whether the user works at the registry office
CREATE OR REPLACE PROCEDURE ju_PegaPermissaoCartorio(IN intIDUsuario INT, OUT strRetorno VARCHAR(5))
BEGIN
    SET strRetorno = (SELECT u.Cartorio FROM TbUsuarioJU u WHERE u.IDUsuario = intIDUsuario);
END $$

CREATE OR REPLACE PROCEDURE ju_PegaPerfilUsuario(IN intIDUsuario INT, OUT strPerfil VARCHAR(50))
BEGIN
    SET strPerfil = (SELECT u.Perfil FROM TbUsuarioJU u WHERE u.IDUsuario = intIDUsuario);
END $$

CREATE OR REPLACE PROCEDURE ju_PegaEmailUsuario(IN intIDUsuario INT, OUT strEmail VARCHAR(250))
BEGIN
    SET strEmail = (SELECT u.Email1 FROM TbUsuarioJU u WHERE u.IDUsuario = intIDUsuario);
END $$

CREATE OR REPLACE PROCEDURE ju_PegaCelularUsuario(IN intIDUsuario INT, OUT strCelular VARCHAR(20))
BEGIN
    SET strCelular = (SELECT u.Celular FROM TbUsuarioJU u WHERE u.IDUsuario = intIDUsuario);
END $$

CREATE OR REPLACE PROCEDURE ju_PegaLoginUsuario(IN intIDUsuario INT, OUT strLogin VARCHAR(50))
BEGIN
    SET strLogin = (SELECT u.Login FROM TbUsuarioJU u WHERE u.IDUsuario = intIDUsuario);
END $$

-- PegaIDUsuarioPorLogin: the user with this login in the municipality, 0 if none
CREATE OR REPLACE PROCEDURE ju_PegaIDUsuarioPorLogin(IN intIDPrefeitura INT, IN strLogin VARCHAR(50), OUT intIDUsuario INT)
BEGIN
    SELECT COALESCE(MIN(u.IDUsuario), 0) INTO intIDUsuario FROM TbUsuarioJU u
     WHERE u.IDPrefeitura = intIDPrefeitura AND u.Login = strLogin;
END $$

-- PegaIDUsuario: the user with this name in the municipality, 0 if none
CREATE OR REPLACE PROCEDURE ju_PegaIDUsuario(IN intIDPrefeitura INT, IN strNome VARCHAR(100), OUT intIDUsuario INT)
BEGIN
    SELECT COALESCE(MIN(u.IDUsuario), 0) INTO intIDUsuario FROM TbUsuarioJU u
     WHERE u.IDPrefeitura = intIDPrefeitura AND u.Nome = strNome;
END $$

-- ListarSecretarias: the municipality's secretariats by name
CREATE OR REPLACE PROCEDURE ju_ListarSecretaria(IN intIDPrefeitura INT)
BEGIN
    SELECT s.IDSecretaria, s.IDPrefeitura, s.Secretaria FROM TbSecretariaJU s
     WHERE s.IDPrefeitura = intIDPrefeitura ORDER BY s.Secretaria;
END $$

-- ListarUsuarioPorFiltroNome: runs the SELECT that the caller builds
CREATE OR REPLACE PROCEDURE ju_ListarUsuariosPorFiltroNome(IN strNome VARCHAR(250))
BEGIN
    SET @sql = tsql_rewrite(strNome);
    PREPARE st FROM @sql;
    EXECUTE st;
    DEALLOCATE PREPARE st;
END $$

-- ListarUsuariosAssessores: the active assessors of the municipality by name
CREATE OR REPLACE PROCEDURE ju_ListarUsuariosAssessores(IN intIDPrefeitura INT)
BEGIN
    SELECT u.* FROM TbUsuarioJU u
     WHERE u.IDPrefeitura = intIDPrefeitura AND u.Assessor = 'SIM' AND u.Ativa = 'SIM' ORDER BY u.Nome;
END $$

-- ListarUsuariosAssessores1: every assessor of the municipality, inactive ones too (processes keep
-- naming their former assessors), by name
CREATE OR REPLACE PROCEDURE ju_ListarUsuariosAssessores1(IN intIDPrefeitura INT)
BEGIN
    SELECT u.* FROM TbUsuarioJU u
     WHERE u.IDPrefeitura = intIDPrefeitura AND u.Assessor = 'SIM' ORDER BY u.Nome;
END $$

-- ListarTodosUsuarios: every user of the municipality, inactive ones too (to be edited and
-- reactivated), by name
CREATE OR REPLACE PROCEDURE ju_ListarTodosUsuarios(IN intIDPrefeitura INT)
BEGIN
    SELECT u.* FROM TbUsuarioJU u WHERE u.IDPrefeitura = intIDPrefeitura ORDER BY u.Nome;
END $$

-- ListarTodosUsuariosReceber: the active users for whom the given user (an intern) may receive
-- processes: all but the intern himself, by name
CREATE OR REPLACE PROCEDURE ju_ListarUsuariosTodos(IN intIDPrefeitura INT, IN intIDEstagiario INT)
BEGIN
    SELECT u.* FROM TbUsuarioJU u
     WHERE u.IDPrefeitura = intIDPrefeitura AND u.Ativa = 'SIM' AND u.IDUsuario <> intIDEstagiario
     ORDER BY u.Nome;
END $$

-- ListarDadosUsuarioAlteracao: one user's data for the edit form, active or not
CREATE OR REPLACE PROCEDURE ju_ListarDadosUsuario(IN intIDPrefeitura INT, IN intIDUsuario INT)
BEGIN
    SELECT u.* FROM TbUsuarioJU u WHERE u.IDPrefeitura = intIDPrefeitura AND u.IDUsuario = intIDUsuario;
END $$

-- ListarUsuario: the active users of the municipality by name; only the given one when IDUsuario > 0
CREATE OR REPLACE PROCEDURE ju_ListarUsuarios(IN intIDPrefeitura INT, IN intIDUsuario INT)
BEGIN
    SELECT u.* FROM TbUsuarioJU u
     WHERE u.IDPrefeitura = intIDPrefeitura AND u.Ativa = 'SIM'
       AND (intIDUsuario IS NULL OR intIDUsuario <= 0 OR u.IDUsuario = intIDUsuario)
     ORDER BY u.Nome;
END $$

-- IncrementarAcesso: counts one more access; intRetorno = the new count
CREATE OR REPLACE PROCEDURE ju_IncrementarNumeroAcesso(IN intIDUsuario INT, OUT intRetorno INT)
BEGIN
    UPDATE TbUsuarioJU u SET u.NumeroAcesso = COALESCE(u.NumeroAcesso, 0) + 1 WHERE u.IDUsuario = intIDUsuario;
    SELECT COALESCE(MAX(u.NumeroAcesso), 0) INTO intRetorno FROM TbUsuarioJU u WHERE u.IDUsuario = intIDUsuario;
END $$

CREATE OR REPLACE PROCEDURE ju_PegaNumeroAcesso(IN intIDUsuario INT, OUT intRetorno INT)
BEGIN
    SELECT COALESCE(MAX(u.NumeroAcesso), 0) INTO intRetorno FROM TbUsuarioJU u WHERE u.IDUsuario = intIDUsuario;
END $$

CREATE OR REPLACE PROCEDURE ju_InativarUsuario(IN intIDUsuario INT)
BEGIN
    UPDATE TbUsuarioJU u SET u.Ativa = 'NAO' WHERE u.IDUsuario = intIDUsuario;
END $$

-- AlterarSenhaUsuario: strRetorno = 'SIM' when the user exists and got the new password, else 'NAO'
CREATE OR REPLACE PROCEDURE ju_AlterarSenhaUsuario(IN intIDUsuario INT, IN strSenha VARCHAR(20), OUT strRetorno VARCHAR(5))
BEGIN
    IF EXISTS (SELECT 1 FROM TbUsuarioJU u WHERE u.IDUsuario = intIDUsuario) THEN
        UPDATE TbUsuarioJU u SET u.Senha = strSenha WHERE u.IDUsuario = intIDUsuario;
        SET strRetorno = 'SIM';
    ELSE
        SET strRetorno = 'NAO';
    END IF;
END $$

CREATE OR REPLACE PROCEDURE ju_AlterarUsuario(
    IN intIDUsuario INT, IN strPerfil VARCHAR(50), IN strLogin VARCHAR(20), IN strSenha VARCHAR(20),
    IN strNome VARCHAR(100), IN strCargo VARCHAR(50), IN strRG VARCHAR(20), IN strCPF VARCHAR(20),
    IN strOAB VARCHAR(20), IN strEndereco VARCHAR(100), IN strNumero VARCHAR(20), IN strComplemento VARCHAR(10),
    IN strCEP VARCHAR(10), IN strBairro VARCHAR(50), IN strCidade VARCHAR(100), IN strEstado VARCHAR(5),
    IN strCelular VARCHAR(20), IN strFone VARCHAR(20), IN strFoneRecado VARCHAR(20), IN strEmail1 VARCHAR(100),
    IN strEmail2 VARCHAR(100), IN strSecretaria VARCHAR(100), IN strAtivado VARCHAR(5), IN strAssessor VARCHAR(3),
    IN strCartorio VARCHAR(3))
BEGIN
    UPDATE TbUsuarioJU u SET u.Perfil = strPerfil, u.Login = strLogin, u.Senha = strSenha, u.Nome = strNome,
        u.Cargo = strCargo, u.RG = strRG, u.CPF = strCPF, u.OAB = strOAB, u.Endereco = strEndereco,
        u.Numero = strNumero, u.Complemento = strComplemento, u.CEP = strCEP, u.Bairro = strBairro,
        u.Cidade = strCidade, u.Estado = strEstado, u.Celular = strCelular, u.Fone = strFone,
        u.FoneRecado = strFoneRecado, u.Email1 = strEmail1, u.Email2 = strEmail2, u.Secretaria = strSecretaria,
        u.Ativa = strAtivado, u.Assessor = strAssessor, u.Cartorio = strCartorio
     WHERE u.IDUsuario = intIDUsuario;
END $$
-- IncluirUsuario: registers a user; intRetorno = the new IDUsuario, or 0 when the login
-- is already taken in the municipality.
CREATE OR REPLACE PROCEDURE ju_IncluirUsuario(
    IN intIDPrefeitura INT, IN strPerfil VARCHAR(50), IN strLogin VARCHAR(20), IN strSenha VARCHAR(20),
    IN strNome VARCHAR(100), IN strCargo VARCHAR(50), IN strRG VARCHAR(20), IN strCPF VARCHAR(20),
    IN strOAB VARCHAR(20), IN strEndereco VARCHAR(100), IN strNumero VARCHAR(20), IN strComplemento VARCHAR(10),
    IN strCEP VARCHAR(10), IN strBairro VARCHAR(50), IN strCidade VARCHAR(50), IN strEstado VARCHAR(5),
    IN strCelular VARCHAR(20), IN strFone VARCHAR(20), IN strFoneRecado VARCHAR(20), IN strEmail1 VARCHAR(100),
    IN strEmail2 VARCHAR(100), IN strSecretaria VARCHAR(100), IN strAtivado VARCHAR(5), IN strAssessor VARCHAR(3),
    IN strCartorio VARCHAR(3), OUT intRetorno INT)
BEGIN
    IF EXISTS (SELECT 1 FROM TbUsuarioJU u WHERE u.IDPrefeitura = intIDPrefeitura AND u.Login = strLogin) THEN
        SET intRetorno = 0;
    ELSE
        INSERT INTO TbUsuarioJU (IDPrefeitura, Perfil, Login, Senha, Nome, Cargo, RG, CPF, OAB, Endereco, Numero,
            Complemento, CEP, Bairro, Cidade, Estado, Celular, Fone, FoneRecado, Email1, Email2, Secretaria, Ativa,
            Assessor, Cartorio, PermiteReceber, NumeroAcesso, DataCadastro)
        VALUES (intIDPrefeitura, strPerfil, strLogin, strSenha, strNome, strCargo, strRG, strCPF, strOAB, strEndereco,
            strNumero, strComplemento, strCEP, strBairro, strCidade, strEstado, strCelular, strFone, strFoneRecado,
            strEmail1, strEmail2, strSecretaria, strAtivado, strAssessor, strCartorio, 'NAO', 0, NOW());
        SET intRetorno = LAST_INSERT_ID();
    END IF;
END $$

-- ValidaUsuario: intRetorno = the IDUsuario of the active user with this login and password
-- in the municipality, 0 when the login is unknown there, the password is wrong or the user inactive.
CREATE OR REPLACE PROCEDURE ju_ValidarAcessoUsuario(IN intIDPrefeitura INT, IN strLogin VARCHAR(20),
    IN strSenha VARCHAR(20), OUT intRetorno INT)
BEGIN
    SELECT COALESCE(MAX(u.IDUsuario), 0) INTO intRetorno FROM TbUsuarioJU u
     WHERE u.IDPrefeitura = intIDPrefeitura AND u.Login = strLogin AND u.Senha = BINARY strSenha AND u.Ativa = 'SIM';
END $$

-- VerificaSenha: 1 when the password is the user's, else 0
CREATE OR REPLACE PROCEDURE ju_VerificaSenha(IN intIDUsuario INT, IN strSenha VARCHAR(20), OUT intRetorno INT)
BEGIN
    SELECT COUNT(*) INTO intRetorno FROM TbUsuarioJU u
     WHERE u.IDUsuario = intIDUsuario AND u.Senha = BINARY strSenha;
END $$
-- PegaQtdadeProcessoEspecialSemAtualizacao: how many of the user's special judicial processes
-- ("de grife", Classificacao 'Especial') have no phase yet, as ju_ListaProcessosdegrifeSemAndamento lists them
CREATE OR REPLACE PROCEDURE ju_PegaQtdadeProcessosdegrifeSemAndamento(IN intIDUsuario INT, OUT intRetorno INT)
BEGIN
    SELECT COUNT(*) INTO intRetorno FROM TbProcessoJJU p
     WHERE p.IDUsuario = intIDUsuario AND p.Classificacao = 'Especial'
       AND NOT EXISTS (SELECT 1 FROM TbFasesJU f WHERE f.IDProcessoJ = p.IDProcessoJ);
END $$

-- PegaQtdadeProcessoPendenteRecebimento: how many administrative processes were last sent to the
-- user in the last 7 days and wait for him to receive them
CREATE OR REPLACE PROCEDURE ju_PegaQtdadeProcessoPendenteRecebimento7dias(IN intIDUsuario INT, OUT intRetorno INT)
BEGIN
    SELECT COUNT(DISTINCT r.IDProcessoA) INTO intRetorno FROM TbRemessaAJU r
     WHERE r.IDDestino = intIDUsuario AND COALESCE(r.Recebido, 'NAO') <> 'SIM'
       AND r.DataEnvio >= NOW() - INTERVAL 7 DAY
       AND r.IDRemessa = (SELECT MAX(r2.IDRemessa) FROM TbRemessaAJU r2 WHERE r2.IDProcessoA = r.IDProcessoA);
END $$

DELIMITER ;
