-- Tables of database dbprocessos (MariaDB), with the columns that src/'s SQL and the
-- procedures' parameters name.

CREATE TABLE TbPrefeituraJU (
    IDPrefeitura INT AUTO_INCREMENT PRIMARY KEY,
    Nome VARCHAR(100) NOT NULL,
    CaminhoBanner VARCHAR(50)
);
