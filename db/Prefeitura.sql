-- Procedures of src/Prefeitura.cs, in the order the class calls them.
DELIMITER $$

-- PegaIDPrefeituraPorUsuario: the municipality of the user, 0 when the user is unknown
CREATE OR REPLACE PROCEDURE ju_PegarIDPrefeituraPorUsuario(IN intIDUsuario INT, OUT intRetorno INT)
BEGIN
    SELECT COALESCE(MAX(u.IDPrefeitura), 0) INTO intRetorno FROM TbUsuarioJU u WHERE u.IDUsuario = intIDUsuario;
END $$

-- PegaIDPrefeitura: the municipality with this name, 0 when none
CREATE OR REPLACE PROCEDURE ju_PegarIDPrefeitura(IN strNome VARCHAR(100), OUT intRetorno INT)
BEGIN
    SELECT COALESCE(MIN(p.IDPrefeitura), 0) INTO intRetorno FROM TbPrefeituraJU p WHERE p.Nome = strNome;
END $$

-- PegaCaminhoBannerPrefeitura: the municipality's banner path (NULL, '' in the caller, when unknown)
CREATE OR REPLACE PROCEDURE ju_PegaLogotipoPrefeitura(IN intIDPrefeitura INT, OUT strRetorno VARCHAR(50))
BEGIN
    SET strRetorno = (SELECT p.CaminhoBanner FROM TbPrefeituraJU p WHERE p.IDPrefeitura = intIDPrefeitura);
END $$

DELIMITER ;
