-- Rows that no job can create: the municipality and the lookup lists.
INSERT INTO TbPrefeituraJU (IDPrefeitura, Nome, CaminhoBanner) VALUES (1, 'Prefeitura de Exemplo', 'imagens/banner_exemplo.jpg');
