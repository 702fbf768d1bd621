-- Banco local do TorroZa (SQLite): criado na primeira execução quando o banco não tem tabelas
CREATE TABLE usuario (
    cod_usuario   TEXT,
    senha         TEXT,
    cod_repres    INTEGER,
    email         TEXT
);

CREATE TABLE parametros (
    ult_atualiz_xml DATETIME
);

CREATE TABLE item (
    it_codigo     TEXT PRIMARY KEY,
    desc_item     TEXT,
    un            TEXT,
    ipi           REAL
);

CREATE TABLE cond_pagto (
    cod_cond_pagto INTEGER PRIMARY KEY,
    descricao      TEXT
);

CREATE TABLE tb_preco (
    nr_tabpre       TEXT PRIMARY KEY,
    descricao       TEXT,
    usa_desconto    TEXT,
    desconto_maximo REAL
);

CREATE TABLE preco_item (
    nr_tabpre     TEXT,
    it_codigo     TEXT,
    cod_refer     TEXT,
    cod_unid_med  TEXT,
    dt_inival     TEXT,
    quant_min     REAL,
    preco_venda   REAL
);

CREATE TABLE emitente (
    cod_emitente  INTEGER PRIMARY KEY,
    nome_emit     TEXT,
    cod_cond_pag  INTEGER,
    nr_tabpre     TEXT,
    perc_desco1   REAL,
    cnpj          TEXT,
    cod_suframa   TEXT
);

CREATE TABLE ped_venda (
    id            INTEGER PRIMARY KEY AUTOINCREMENT,
    cod_emitente  INTEGER,
    nr_pedrep     TEXT,
    data          DATETIME,
    obs           TEXT,
    situacao      INTEGER,
    nr_tabpre     TEXT,
    perc_desco1   REAL,
    data_envio    DATETIME,
    num_pedido    INTEGER,
    sit_ped       INTEGER DEFAULT 0
);

CREATE TABLE ped_item (
    id_ped_venda  INTEGER,
    it_codigo     TEXT,
    qtd           REAL,
    preco         REAL,
    ipi           REAL
);
