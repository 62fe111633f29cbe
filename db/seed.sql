-- Rows that no job can create: the municipality and the lookup lists.
INSERT INTO TbPrefeituraJU (IDPrefeitura, Nome, CaminhoBanner) VALUES (1, 'Prefeitura de Exemplo', 'imagens/banner_exemplo.jpg');

-- Usuario.ListarSecretarias
INSERT INTO TbSecretariaJU (IDPrefeitura, Secretaria) VALUES
    (1, 'Secretaria de Assuntos Juridicos'),
    (1, 'Secretaria de Administracao'),
    (1, 'Secretaria de Financas'),
    (1, 'Secretaria de Saude');

-- Providencia.ListarProvidencia
INSERT INTO TbProvidenciaJU (IDPrefeitura, Providencia) VALUES
    (1, 'Para ciencia'),
    (1, 'Para manifestacao'),
    (1, 'Para parecer'),
    (1, 'Para providencias'),
    (1, 'Arquivar');

-- Documento.ListaTiposDocumentos
INSERT INTO TbTipoDocumentoJU (TipoDocumento) VALUES
    ('Oficio'),
    ('Memorando'),
    ('Parecer'),
    ('Despacho');

-- ProcessoJudicial.PegaIDForum
INSERT INTO TbForumJU (IDPrefeitura, Forum) VALUES
    (1, 'Forum Central'),
    (1, 'Forum Regional'),
    (1, 'Justica Federal'),
    (1, 'Justica do Trabalho');

-- ProcessoJudicial.ListarClassificacaoDiego
INSERT INTO TbClassificacaoJU (IDPrefeitura, Classificacao, Classificacao1) VALUES
    (1, 'Civel', 'Indenizacao'),
    (1, 'Civel', 'Cobranca'),
    (1, 'Tributario', 'Execucao Fiscal'),
    (1, 'Trabalhista', 'Reclamacao Trabalhista');

-- ProcessoPrecatorio.ListarMoedas
INSERT INTO TbMoedaJU (Moeda, Descricao) VALUES
    ('R$', 'Real'),
    ('US$', 'Dolar americano'),
    ('UFESP', 'Unidade Fiscal do Estado de Sao Paulo'),
    ('UFIR', 'Unidade Fiscal de Referencia');
