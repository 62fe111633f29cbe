-- Tables of database dbprocessos (MariaDB), with the columns that src/'s SQL and the
-- procedures' parameters name.
-- Conventions: keys INT AUTO_INCREMENT named as the code names the IDs; every other column
-- nullable; no foreign keys. Flags hold 'SIM' / 'NAO'. Columns that reference an
-- administrative process are IDProcessoA, a judicial one IDProcessoJ, a precatorio
-- IDPrecatorio (the code sends them all as @intIDProcesso).

-- Prefeitura (municipality)
CREATE TABLE TbPrefeituraJU (
    IDPrefeitura INT AUTO_INCREMENT PRIMARY KEY,
    Nome VARCHAR(100) NOT NULL,
    CaminhoBanner VARCHAR(50)
);

-- Usuario: ListarSecretarias, PegaSecretariaUsuario (rows only from db/seed.sql)
CREATE TABLE TbSecretariaJU (
    IDSecretaria INT AUTO_INCREMENT PRIMARY KEY,
    IDPrefeitura INT,
    Secretaria VARCHAR(100)
);

-- Usuario (Mensagem's and Correspondencia's SQL join it on IDUsuario, Nome, Ativa = 'SIM').
-- NumeroAcesso: IncrementarAcesso / PegaNumeroAcesso. PermiteReceber: PegaPermissaoReceberPorOutrosUsuarios
-- (no method sends it). Secretaria holds TbSecretariaJU.Secretaria.
CREATE TABLE TbUsuarioJU (
    IDUsuario INT AUTO_INCREMENT PRIMARY KEY,
    IDPrefeitura INT,
    Perfil VARCHAR(50),
    Login VARCHAR(20),
    Senha VARCHAR(20),
    Nome VARCHAR(100),
    Cargo VARCHAR(50),
    RG VARCHAR(20),
    CPF VARCHAR(20),
    OAB VARCHAR(20),
    Endereco VARCHAR(100),
    Numero VARCHAR(20),
    Complemento VARCHAR(10),
    CEP VARCHAR(10),
    Bairro VARCHAR(50),
    Cidade VARCHAR(100),
    Estado VARCHAR(5),
    Celular VARCHAR(20),
    Fone VARCHAR(20),
    FoneRecado VARCHAR(20),
    Email1 VARCHAR(100),
    Email2 VARCHAR(100),
    Secretaria VARCHAR(100),
    Ativa VARCHAR(5),
    Assessor VARCHAR(3),
    Cartorio VARCHAR(3),
    PermiteReceber VARCHAR(3),
    NumeroAcesso INT,
    DataCadastro DATETIME
);

-- UsuarioConsulta: a party's consult login (IDParte -> TbParteJU)
CREATE TABLE TbUsuarioConsultaJU (
    IDUsuarioConsulta INT AUTO_INCREMENT PRIMARY KEY,
    IDPrefeitura INT,
    IDParte INT,
    Login VARCHAR(20),
    Senha VARCHAR(20),
    DataCadastro DATETIME
);

-- Advogado (ListarAdvogadoPorFiltroNome's SQL: IDPrefeitura, Nome)
CREATE TABLE TbAdvogadoJU (
    IDAdvogado INT AUTO_INCREMENT PRIMARY KEY,
    IDPrefeitura INT,
    Nome VARCHAR(100),
    RG VARCHAR(20),
    CPF VARCHAR(20),
    OAB VARCHAR(20),
    Endereco VARCHAR(100),
    Numero VARCHAR(20),
    Complemento VARCHAR(10),
    CEP VARCHAR(10),
    Bairro VARCHAR(50),
    Cidade VARCHAR(100),
    Estado VARCHAR(5),
    Celular VARCHAR(20),
    Fone VARCHAR(20),
    FoneRecado VARCHAR(20),
    Email VARCHAR(100),
    Ativado VARCHAR(5),
    AdvogadoPrefeitura VARCHAR(3)
);

-- Parte (Parte's SQL: IDPrefeitura, Ativar = 'SIM', Nome; joined by Correspondencia and
-- ProcessoAdministrativo on IDParte). TipoPessoa: @strTipo / @strTipoPessoa.
-- Permite, Login, Senha: the consult access sent by IncluirParte / AlterarParte.
CREATE TABLE TbParteJU (
    IDParte INT AUTO_INCREMENT PRIMARY KEY,
    IDPrefeitura INT,
    TipoPessoa VARCHAR(20),
    Nome VARCHAR(100),
    NomeContato VARCHAR(100),
    RG VARCHAR(20),
    CPF VARCHAR(20),
    Endereco VARCHAR(100),
    Numero VARCHAR(50),
    Complemento VARCHAR(50),
    CEP VARCHAR(10),
    Bairro VARCHAR(50),
    Cidade VARCHAR(100),
    Estado VARCHAR(5),
    Celular VARCHAR(20),
    Fone VARCHAR(20),
    FoneRecado VARCHAR(20),
    Email VARCHAR(100),
    Ativar VARCHAR(5),
    Obs VARCHAR(250),
    Permite VARCHAR(3),
    Login VARCHAR(20),
    Senha VARCHAR(20)
);

-- Assunto (Assunto's SQL: IDPrefeitura, Assunto; @strAcao is the subject text)
CREATE TABLE TbAssuntoJU (
    IDAssunto INT AUTO_INCREMENT PRIMARY KEY,
    IDPrefeitura INT,
    Assunto VARCHAR(250),
    Ativa VARCHAR(5)
);

-- Providencia: ListarProvidencia (rows only from db/seed.sql)
CREATE TABLE TbProvidenciaJU (
    IDProvidencia INT AUTO_INCREMENT PRIMARY KEY,
    IDPrefeitura INT,
    Providencia VARCHAR(100)
);

-- Agenda. Popup = 'SIM' while the reminder is pending (VerificaPopupUsuario), 'NAO' after CancelaPopup.
CREATE TABLE TbAgendaJU (
    IDAgenda INT AUTO_INCREMENT PRIMARY KEY,
    IDUsuario INT,
    Assunto VARCHAR(100),
    Referencia VARCHAR(100),
    Providencia VARCHAR(100),
    DataHora DATETIME,
    Popup VARCHAR(3)
);

-- Mensagem (Mensagem's SQL: IDMensagem, IDPrefeitura, IDUsuario = sender, Data, Assunto, Mensagem,
-- Status, NomeDestino, Ativa = 'SIM')
CREATE TABLE TbMensagemJU (
    IDMensagem INT AUTO_INCREMENT PRIMARY KEY,
    IDPrefeitura INT,
    IDUsuario INT,
    NomeDestino VARCHAR(100),
    Data DATETIME,
    Assunto VARCHAR(100),
    Mensagem VARCHAR(2000),
    Status VARCHAR(20),
    Ativa VARCHAR(5)
);

-- ArquivoAnexo: files attached to a process; IDTipo tells which kind of process IDProcesso is
CREATE TABLE TbArquivoAnexoJU (
    IDArquivoAnexo INT AUTO_INCREMENT PRIMARY KEY,
    IDTipo INT,
    IDProcesso INT,
    NomeArquivo VARCHAR(100),
    NomeReferencia VARCHAR(100),
    DataCadastro DATETIME
);

-- Documento: ListaTiposDocumentos (rows only from db/seed.sql)
CREATE TABLE TbTipoDocumentoJU (
    IDTipo INT AUTO_INCREMENT PRIMARY KEY,
    TipoDocumento VARCHAR(100)
);

-- Documento. Numero: the number within its IDTipo (ProximoNumDocumento). Emitente: a user id.
CREATE TABLE TbDocumentoJU (
    IDDocumento INT AUTO_INCREMENT PRIMARY KEY,
    IDTipo INT,
    Numero INT,
    Data DATETIME,
    Assunto VARCHAR(250),
    Emitente INT,
    Destinatario VARCHAR(250),
    Andamento VARCHAR(250),
    Referencia VARCHAR(250),
    Recebido VARCHAR(250),
    Orgao VARCHAR(250)
);

-- Auditoria (actions: RegistrarAcaoEfetuada; Relatorio's SMS and actions reports) and the audit
-- of processes (ListarAuditoriaProcessoAdmin/Judicial: rows with IDProcessoA / IDProcessoJ,
-- Detalhe = what changed, written by the process procedures)
CREATE TABLE TbAuditoriaJU (
    IDAuditoria INT AUTO_INCREMENT PRIMARY KEY,
    IDPrefeitura INT,
    IDUsuario INT,
    Acao VARCHAR(250),
    DataHora DATETIME,
    IDProcessoA INT,
    IDProcessoJ INT,
    Detalhe VARCHAR(4000)
);

-- Solicitacao: deadline-extension requests on an administrative process
-- (requested: DiasNovo/DataNovo; granted by AutorizarSolicitacao: DiasNovoPrazo/DataNovoPrazo)
CREATE TABLE TbSolicitacaoJU (
    IDSolicitacao INT AUTO_INCREMENT PRIMARY KEY,
    IDPrefeitura INT,
    IDProcessoA INT,
    IDUsuario INT,
    DiasAtual INT,
    DataAtual DATETIME,
    DiasNovo INT,
    DataNovo DATETIME,
    Motivo VARCHAR(250),
    Status VARCHAR(20),
    DiasNovoPrazo INT,
    DataNovoPrazo DATETIME,
    Obs VARCHAR(250),
    DataSolicitacao DATETIME,
    DataResposta DATETIME
);

-- ProcessoAdministrativo, Cartorio, Relatorio, Pesquisa (ProcessoAdministrativo's SQL: IDProcessoA,
-- IDPrefeitura, Numero, Tipo, Data, Assunto, Obs). Ano: year of Numero (PegaIDProcessoAdmin).
-- Status: VerificaSeProcessoPrincipalFoiDespachado's new status. ArquivoInterno: AtualizaStatusArquivoInterno.
CREATE TABLE TbProcessoAJU (
    IDProcessoA INT AUTO_INCREMENT PRIMARY KEY,
    IDPrefeitura INT,
    IDUsuario INT,
    Numero VARCHAR(50),
    Ano INT,
    Data DATETIME,
    Qtde VARCHAR(10),
    Tipo VARCHAR(20),
    NumProcPrincipal VARCHAR(50),
    AnoProcPrincipal INT,
    Assunto VARCHAR(250),
    Obs VARCHAR(250),
    Classificacao VARCHAR(50),
    TemProcJudicial VARCHAR(5),
    NumProcJudicial VARCHAR(50),
    AnoProcJudicial INT,
    TemAnexo VARCHAR(5),
    NossoNumero VARCHAR(20),
    NumOrdem VARCHAR(50),
    Assessor VARCHAR(20),
    Status VARCHAR(10),
    ArquivoInterno VARCHAR(3),
    Arquivado VARCHAR(5),
    DataCadastro DATETIME
);

-- ProcessoAdministrativo: interested parties (its SQL: TbInteressadoJU.IDProcessoA, IDParte)
CREATE TABLE TbInteressadoJU (
    IDInteressado INT AUTO_INCREMENT PRIMARY KEY,
    IDProcessoA INT,
    IDParte INT
);

-- ProcessoAdministrativo: sending between users (IDUsuario = sender, IDDestino = receiver)
CREATE TABLE TbRemessaAJU (
    IDRemessa INT AUTO_INCREMENT PRIMARY KEY,
    IDProcessoA INT,
    IDUsuario INT,
    IDDestino INT,
    Providencia VARCHAR(2000),
    PrazoDias INT,
    PrazoData DATETIME,
    ExpedirAviso VARCHAR(5),
    Recebido VARCHAR(5),
    Arquivado VARCHAR(5),
    DataEnvio DATETIME,
    DataRecebimento DATETIME
);

-- Cartorio: a process sent to the registry office (IncluirRemessaCartorarios), received there
-- (ReceberProcessoCartorario), returned to the user (DevolverProcessoCartorioParaUsuario)
CREATE TABLE TbRemessaCartorioJU (
    IDRemessa INT AUTO_INCREMENT PRIMARY KEY,
    IDProcessoA INT,
    IDUsuario INT,
    DataEnvio DATETIME,
    Recebido VARCHAR(3),
    IDUsuarioRecebimento INT,
    DataRecebimento DATETIME,
    Devolvido VARCHAR(3),
    DataDevolucao DATETIME
);

-- ProcessoJudicial (its SQL: IDPrefeitura; callers' filters use these names). Status: AlterarStatusProcessoJudicial.
CREATE TABLE TbProcessoJJU (
    IDProcessoJ INT AUTO_INCREMENT PRIMARY KEY,
    IDPrefeitura INT,
    IDUsuario INT,
    NumProc VARCHAR(50),
    DataDistrib DATETIME,
    Qtde VARCHAR(20),
    TipoProc VARCHAR(50),
    NumProcOrigem VARCHAR(50),
    AnoProcOrigem INT,
    NumOrdem VARCHAR(50),
    AnoOrdem INT,
    NomeForum VARCHAR(100),
    CartorioVara VARCHAR(250),
    Assunto VARCHAR(250),
    Obs VARCHAR(250),
    Classificacao VARCHAR(50),
    Classificacao1 VARCHAR(50),
    TemProcAdmin VARCHAR(5),
    NumProcAdmin VARCHAR(50),
    AnoProcAdmin INT,
    TemAnexo VARCHAR(5),
    Valor DECIMAL(18,2),
    PrefComo VARCHAR(50),
    NossoNumero VARCHAR(20),
    AnoNovoNumero INT,
    IDOrigem INT,
    Setor VARCHAR(50),
    Rito VARCHAR(50),
    Arquivado VARCHAR(3),
    Status VARCHAR(20),
    DataCadastro DATETIME
);

-- ProcessoJudicial: parties of a judicial process (Tipo = side, e.g. 1 plaintiff, 2 defendant)
CREATE TABLE TbParteProcessoJU (
    IDParteProcesso INT AUTO_INCREMENT PRIMARY KEY,
    IDProcessoJ INT,
    IDParte INT,
    Tipo INT
);

-- ProcessoJudicial: lawyers of a judicial process (Tipo = side)
CREATE TABLE TbAdvogadoProcessoJU (
    IDAdvogadoProcesso INT AUTO_INCREMENT PRIMARY KEY,
    IDProcessoJ INT,
    IDAdvogado INT,
    Tipo INT
);

-- ProcessoJudicial: phases (fases) and their deadlines (AlterarFase's @strProvidencia is Andamento,
-- @strAviso is ExpedirAviso)
CREATE TABLE TbFasesJU (
    IDFase INT AUTO_INCREMENT PRIMARY KEY,
    IDProcessoJ INT,
    IDUsuario INT,
    Andamento VARCHAR(5000),
    PrazoDias INT,
    PrazoData DATETIME,
    ExpedirAviso VARCHAR(5),
    Arquivado VARCHAR(5),
    DataCadastro DATETIME
);

-- ProcessoJudicial: rites
CREATE TABLE TbRitoJU (
    IDRito INT AUTO_INCREMENT PRIMARY KEY,
    IDPrefeitura INT,
    Rito VARCHAR(100)
);

-- ProcessoJudicial: events
CREATE TABLE TbEventoJU (
    IDEvento INT AUTO_INCREMENT PRIMARY KEY,
    IDPrefeitura INT,
    Evento VARCHAR(100)
);

-- ProcessoJudicial: prognoses
CREATE TABLE TbPrognosticoJU (
    IDPrognostico INT AUTO_INCREMENT PRIMARY KEY,
    IDPrefeitura INT,
    Prognostico VARCHAR(100)
);

-- ProcessoJudicial: PegaIDForum (rows only from db/seed.sql)
CREATE TABLE TbForumJU (
    IDForum INT AUTO_INCREMENT PRIMARY KEY,
    IDPrefeitura INT,
    Forum VARCHAR(250)
);

-- ProcessoJudicial: ListarClassificacaoDiego, classification and sub-classification
-- (the processes' Classificacao / Classificacao1; rows only from db/seed.sql)
CREATE TABLE TbClassificacaoJU (
    IDClassificacao INT AUTO_INCREMENT PRIMARY KEY,
    IDPrefeitura INT,
    Classificacao VARCHAR(50),
    Classificacao1 VARCHAR(50)
);

-- ProcessoPrecatorio: ListarMoedas (rows only from db/seed.sql); Moeda is what TipoMoeda* hold
CREATE TABLE TbMoedaJU (
    IDMoeda INT AUTO_INCREMENT PRIMARY KEY,
    Moeda VARCHAR(5),
    Descricao VARCHAR(50)
);

-- ProcessoPrecatorio
CREATE TABLE TbPrecatorioJU (
    IDPrecatorio INT AUTO_INCREMENT PRIMARY KEY,
    IDPrefeitura INT,
    IDUsuario INT,
    NumOrdem VARCHAR(20),
    Natureza VARCHAR(50),
    NumOrdemTribunal VARCHAR(20),
    AnoOrdemTribunal INT,
    NumExecucao VARCHAR(20),
    AnoExecucao INT,
    NumProcJudicial VARCHAR(20),
    AnoProcJudicial INT,
    NumOrdemProcJudicial VARCHAR(20),
    AnoOrdemProcJudicial INT,
    NumProcAdmin VARCHAR(20),
    AnoProcAdmin INT,
    Obs VARCHAR(500),
    ValorCondenacao DOUBLE,
    ValorRequisitado DOUBLE,
    ValorDevido DOUBLE,
    Data DATETIME,
    Assunto VARCHAR(250),
    TipoMoedaCond VARCHAR(5),
    TipoMoedaReq VARCHAR(5),
    TipoMoedaDev VARCHAR(5),
    Quitado VARCHAR(3),
    DataCadastro DATETIME
);

-- ProcessoPrecatorio: interested parties (creditors) of a precatorio
CREATE TABLE TbCredorPrecatorioJU (
    IDCredor INT AUTO_INCREMENT PRIMARY KEY,
    IDPrecatorio INT,
    IDParte INT
);

-- ProcessoPrecatorio: instalments
CREATE TABLE TbParcelaPrecatorioJU (
    IDParcela INT AUTO_INCREMENT PRIMARY KEY,
    IDPrecatorio INT,
    Parcela INT,
    Ano INT,
    ValorPago DOUBLE,
    DataPgto DATETIME,
    ValorDep DOUBLE,
    NumDoc VARCHAR(50)
);

-- Correspondencia (its SQL: IDCorrespondencia, IDPrefeitura, IDUsuario, IDRemetente -> TbParteJU,
-- Especie, Numero, Data, DataRecebimento, Assunto, TemProcAdmin, NumProcAdmin, DataHora, NossoNumero,
-- AnoProcAdmin, Autor, Destinatario, Andamento). DataHora: when it was registered.
CREATE TABLE TbCorrespondenciaJU (
    IDCorrespondencia INT AUTO_INCREMENT PRIMARY KEY,
    IDPrefeitura INT,
    IDUsuario INT,
    IDRemetente INT,
    Especie VARCHAR(50),
    Numero VARCHAR(50),
    Data DATETIME,
    DataRecebimento DATETIME,
    Assunto VARCHAR(250),
    TemProcAdmin VARCHAR(5),
    NumProcAdmin VARCHAR(50),
    AnoProcAdmin INT,
    NumProcJudicial VARCHAR(50),
    NossoNumero VARCHAR(20),
    Autor VARCHAR(250),
    Destinatario VARCHAR(100),
    DocInterno VARCHAR(3),
    Andamento VARCHAR(250),
    DataHora DATETIME
);

-- Correspondencia: sending between users (IDUsuario = sender, IDDestino = receiver)
CREATE TABLE TbRemessaCJU (
    IDRemessa INT AUTO_INCREMENT PRIMARY KEY,
    IDCorrespondencia INT,
    IDUsuario INT,
    IDDestino INT,
    Providencia VARCHAR(2000),
    PrazoDias INT,
    PrazoData DATETIME,
    ExpedirAviso VARCHAR(5),
    Recebido VARCHAR(5),
    DataEnvio DATETIME,
    DataRecebimento DATETIME
);

-- Correspondencia: species (IncluirTipoDeDocumento, ListarEspecie)
CREATE TABLE TbEspecieDocJU (
    IDEspecie INT AUTO_INCREMENT PRIMARY KEY,
    IDPrefeitura INT,
    Especie VARCHAR(50)
);

-- Publicacao: publications of a process. Lida = 'SIM' after AlterarStatusPublicacaoLida.
CREATE TABLE TbPublicacaoJU (
    IDPublicacao INT AUTO_INCREMENT PRIMARY KEY,
    IDPrefeitura INT,
    IDUsuario INT,
    IDProcesso INT,
    Data DATETIME,
    Teor VARCHAR(6000),
    Lida VARCHAR(3),
    IDUsuarioLeitura INT,
    DataLeitura DATETIME
);

-- ImportaPublicacao: imported publication files, one per publication date (ListarInformacoesArquivo*;
-- no method inserts here directly: GravarDetalhesArquivo's procedure records the file of its date)
CREATE TABLE TbArquivoPublicacaoJU (
    IDArquivo INT AUTO_INCREMENT PRIMARY KEY,
    IDPrefeitura INT,
    DataPublicacao DATETIME,
    DataImportacao DATETIME,
    QtdePublicacoes INT
);

-- ImportaPublicacao: one imported publication (GravarDetalhesArquivo). Lida: LerPublicacaoImportada.
CREATE TABLE TbDetalhesArquivoPublicacaoJU (
    IDDetalhe INT AUTO_INCREMENT PRIMARY KEY,
    IDPrefeitura INT,
    IDArquivo INT,
    NumProc VARCHAR(50),
    Teor MEDIUMTEXT,
    DataPublicacao DATETIME,
    Obs VARCHAR(250),
    Lida VARCHAR(3),
    DataLeitura DATETIME,
    DataCadastro DATETIME
);

-- ImportaPublicacao: export times (RegistraHorarioExportacao, PegaUltimoHorarioExportacao)
CREATE TABLE TbExportacaoPublicacaoJU (
    IDExportacao INT AUTO_INCREMENT PRIMARY KEY,
    IDPrefeitura INT,
    IDUsuario INT,
    DataHora DATETIME
);
