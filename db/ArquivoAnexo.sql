-- Procedures called by src/ArquivoAnexo.cs, in the order the class calls them.
-- IDTipo tells which kind of process IDProcesso is (administrative, judicial, ...).
DELIMITER $$

CREATE OR REPLACE PROCEDURE ju_ListarAnexosDoProcesso(IN intIDTipo INT, IN intIDProcesso INT)
BEGIN
    SELECT a.IDArquivoAnexo, a.IDTipo, a.IDProcesso, a.NomeArquivo, a.NomeReferencia, a.DataCadastro
      FROM TbArquivoAnexoJU a
     WHERE a.IDTipo = intIDTipo AND a.IDProcesso = intIDProcesso
     ORDER BY a.IDArquivoAnexo;
END$$

-- Removes the attachments of the process.
CREATE OR REPLACE PROCEDURE ju_RemoverAnexoNoProcesso(IN intIDTipo INT, IN intIDProcesso INT)
BEGIN
    DELETE FROM TbArquivoAnexoJU WHERE IDTipo = intIDTipo AND IDProcesso = intIDProcesso;
END$$

CREATE OR REPLACE PROCEDURE ju_IncluirAnexoNoProcesso(IN intIDTipo INT, IN intIDProcesso INT,
                                                      IN strNomeArquivo VARCHAR(100), IN strNomeReferencia VARCHAR(100))
BEGIN
    INSERT INTO TbArquivoAnexoJU (IDTipo, IDProcesso, NomeArquivo, NomeReferencia, DataCadastro)
    VALUES (intIDTipo, intIDProcesso, strNomeArquivo, strNomeReferencia, NOW());
END$$

DELIMITER ;
