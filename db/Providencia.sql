-- Procedures of src/Providencia.cs (follow-up actions; rows from db/seed.sql).
DELIMITER $$

CREATE OR REPLACE PROCEDURE ju_ListarProvidencias(IN intIDPrefeitura INT)
BEGIN
    SELECT p.IDProvidencia, p.IDPrefeitura, p.Providencia FROM TbProvidenciaJU p
    WHERE p.IDPrefeitura = intIDPrefeitura
    ORDER BY p.Providencia, p.IDProvidencia;
END$$

DELIMITER ;
