using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Xunit;

namespace TorroZa.Tests
{
    /// <summary>
    /// Serviços que usam o FTP da empresa e o ERP (substitutos de stubs/servidores.sh):
    /// primeiro acesso, lembrar senha, atualização das tabelas, envio e verificação dos pedidos, nova versão
    /// </summary>
    public class TesteServidores : Ambiente, IDisposable
    {
        readonly string sFtp = Environment.GetEnvironmentVariable("TORROZA_FTP");
        readonly string sDadosErp = Environment.GetEnvironmentVariable("TORROZA_ERP_DADOS");
        readonly string sDadosOriginais;
        readonly string[] arqOriginais;
        readonly string sHoje = DateTime.Today.ToString("yyyy-MM-dd");

        public TesteServidores()
        {
            // Both variables must be set, or every test fails here before anything is read.
            Assert.True(sFtp != null && sDadosErp != null, "rode com stubs/servidores.sh");
            // Snapshots taken before the test, so Dispose restores the ERP data and removes only
            // the order files added since.
            sDadosOriginais = File.ReadAllText(sDadosErp);
            arqOriginais = Directory.GetFiles(Path.Combine(sFtp, "pedidos"));
        }

        /// <summary>devolve o FTP e o ERP como estavam: tira os pedidos enviados pelo teste e volta os dados do ERP</summary>
        void IDisposable.Dispose()
        {
            foreach (string sArq in Directory.GetFiles(Path.Combine(sFtp, "pedidos")).Except(arqOriginais)) File.Delete(sArq);
            // Rewrites the ERP data only when a test changed it.
            if (File.ReadAllText(sDadosErp) != sDadosOriginais) File.WriteAllText(sDadosErp, sDadosOriginais);
            // The unqualified call reaches a public Dispose, not this explicit implementation, so
            // it does not recurse.
            Dispose();
        }

        static object valor(string sSql)
        {
            SQLiteConnection con = conexao.getInstancia().getConexao();
            // The shared connection is opened and closed around each query, so it is never left
            // open while the program uses it.
            con.Open();
            try { return new SQLiteCommand(sSql, con).ExecuteScalar(); }
            finally { con.Close(); }
        }

        /// <summary>a expressão para cada pedido (ordem de id), "-" quando nula: "2 | 1 | -"</summary>
        static string coluna(string sExpr)
        {
            // Nulls become "-" so every order keeps its slot; ordering by id makes positions match
            // ids 1, 2, 3.
            return (string)valor("select group_concat(v, ' | ') from (select ifnull(" + sExpr + ", '-') as v from ped_venda order by id)");
        }

        /// <summary>linhas de item, cond_pagto, tb_preco, preco_item e emitente</summary>
        static string contagens()
        {
            // The fixed table order gives readings like "5 3 2 8 3": 5 items, 3 cond_pagto, 2
            // tb_preco, 8 preco_item, 3 emitente.
            return string.Join(" ", new[] { "item", "cond_pagto", "tb_preco", "preco_item", "emitente" }.Select(t => valor("select count(*) from " + t)));
        }

        /// <summary>três pedidos não enviados (ids 1, 2, 3) para clientes do representante 101</summary>
        static void criaPedidos()
        {
            SQLiteConnection con = conexao.getInstancia().getConexao();
            con.Open();
            // Ids 1, 2, 3 assume ped_venda starts empty; order 1 has two items and a 5% discount.
            SQLiteCommand cmd = new SQLiteCommand(
                "insert into ped_venda (cod_emitente, nr_pedrep, data, obs, situacao, nr_tabpre, perc_desco1) values " +
                "(1001, 'R1', @data, '', 1, 'T01', 5), (1002, 'R2', @data, '', 1, 'T02', 0), (1003, 'R3', @data, '', 1, 'T01', 0);" +
                "insert into ped_item values (1, 'PAR-001', 10, 45.9, 10), (1, 'POR-002', 5, 28.5, 10), (2, 'ARR-003', 100, 0.1, 0), (3, 'BRO-004', 2, 12, 0)", con);
            cmd.Parameters.AddWithValue("@data", DateTime.Today);
            cmd.ExecuteNonQuery();
            con.Close();
        }

        /// <summary>menu Enviar Pedidos marcando na seleção os pedidos dados</summary>
        void envia(params long[] ids)
        {
            responder(f =>
            {
                DataGridView grid = campo<DataGridView>(f, "gridPedidos");
                foreach (DataGridViewRow linha in grid.Rows)
                {
                    // Rows whose id was not asked for stay unmarked.
                    if (!ids.Contains(Convert.ToInt64(linha.Cells["id"].Value))) continue;
                    // The checkbox changes through the grid's edit cycle and is committed, as a
                    // click would do.
                    grid.CurrentCell = linha.Cells["enviar"];
                    grid.BeginEdit(false);
                    ((IDataGridViewEditingCell)grid.CurrentCell).EditingCellFormattedValue = true;
                    grid.NotifyCurrentCellDirty(true);
                    grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
                clica(f, "btnEnviar");
            }, Ok);
            menu("mnuEnviarPedidos");
        }

        /// <summary>arquivos que chegaram na pasta de pedidos do FTP durante o teste</summary>
        string[] enviados()
        {
            return Directory.GetFiles(Path.Combine(sFtp, "pedidos")).Except(arqOriginais).Select(Path.GetFileName).OrderBy(s => s).ToArray();
        }

        /// <summary>num_pedido que o ERP deu ao pedido id do representante 101 (dados.json)</summary>
        string numeroNoErp(long id)
        {
            // dados.json is read as XML through the JSON reader; Max quotas keep a large file
            // within the reader limits.
            using (XmlDictionaryReader r = JsonReaderWriterFactory.CreateJsonReader(File.ReadAllBytes(sDadosErp), XmlDictionaryReaderQuotas.Max))
            {
                XElement ped = XElement.Load(r).Element("pedidos").Elements()
                    .FirstOrDefault(p => (string)p.Element("cod_repres") == "101" && (string)p.Element("id") == id.ToString());
                // "ausente" makes a missing order show up as a mismatch instead of a null.
                return ped == null ? "ausente" : (string)ped.Element("num_pedido");
            }
        }

        [Fact]
        public void PrimeiroAcessoValidaNoErpEGravaOUsuario()
        {
            frmLogin frm = entra("joao", "errada");
            Assert.Equal("Senha inválida", Assert.Single(mensagens).Trim());
            // A rejected password stores no user and leaves the window open.
            Assert.Equal(0L, valor("select count(*) from usuario"));
            Assert.True(frm.Visible);
            Assert.NotEqual(DialogResult.OK, frm.DialogResult);

            // na mesma janela, com a senha certa
            campo<TextBox>(frm, "txtSenha").Text = "1234";
            clica(frm, "btnEntrar");
            Assert.Equal(DialogResult.OK, frm.DialogResult);
            Assert.Equal("joao/1234/101/joao.silva@meltavo.example", valor("select group_concat(cod_usuario || '/' || senha || '/' || cod_repres || '/' || email) from usuario"));

            // depois o login é local, com o usuário gravado
            Assert.True(entrou("joao", "1234"));

            // uma senha com & e + chega inteira ao ERP
            valor("delete from usuario");
            // Puts & and + in the password the ERP holds, so login passes only if these characters
            // reach it unchanged.
            File.WriteAllText(sDadosErp, sDadosOriginais.Replace("\"abcd\"", "\"ab&cd+\""));
            Assert.True(entrou("maria", "ab&cd+"));
        }

        [Fact]
        public void LembrarSenhaMostraOEmailDoErp()
        {
            Informacoes inf = new Informacoes();
            inf.gravaUsuarioLocal("joao", "1234", 101, "joao.silva@meltavo.example");
            inf.fechar();

            frmLogin frm = new frmLogin();
            frm.Show();
            clica(frm, "btnLembrarSenha");
            Assert.Equal(new[] { "Senha enviada para seu email: joao.silva@meltavo.example" }, mensagens);
            // a consulta ao ERP não deixa o banco travado: a troca de senha grava em seguida
            Assert.True(new Informacoes().trocaSenha("1234", "12&34+"));
            // a senha com & e + chega inteira ao ERP
            File.WriteAllText(sDadosErp, sDadosOriginais.Replace("\"1234\"", "\"12&34+\""));
            clica(frm, "btnLembrarSenha");
            // Two matches, because the first message is still in the list.
            Assert.Equal(2, mensagens.Count(m => m == "Senha enviada para seu email: joao.silva@meltavo.example"));
        }

        [Fact]
        public void AtualizarTabelasBaixaTudoDoFtpEGravaAData()
        {
            Informacoes inf = new Informacoes();
            inf.gravaUsuarioLocal("joao", "1234", 101, "joao.silva@meltavo.example");
            inf.fechar();

            menu("mnuAtualizarTabelas");
            Assert.Empty(mensagens);
            // Counts for item, cond_pagto, tb_preco, preco_item and emitente, in that order.
            Assert.Equal("5 3 2 8 3", contagens());
            Assert.Equal("1001,1002,1003", valor("select group_concat(cod_emitente) from (select cod_emitente from emitente order by 1)"));
            inf = new Informacoes();
            Assert.False(inf.necessitaAtualizar());
            inf.fechar();

            // uma linha com defeito: a atualização falha e as tabelas ficam como estavam
            string sCondPagto = Path.Combine(sFtp, "cond_pagto.xml");
            string sOriginal = File.ReadAllText(sCondPagto);
            // "3a" makes one cod_cond_pag non-numeric; the finally block restores the file even if
            // the menu throws.
            File.WriteAllText(sCondPagto, sOriginal.Replace("<cod_cond_pag>3<", "<cod_cond_pag>3a<"));
            try { menu("mnuAtualizarTabelas"); }
            finally { File.WriteAllText(sCondPagto, sOriginal); }
            Assert.Single(mensagens);
            // Unchanged counts mean the whole update was undone, not just cond_pagto.
            Assert.Equal("5 3 2 8 3", contagens());
            // e o banco não fica travado: a próxima atualização grava
            menu("mnuAtualizarTabelas");
            // Still one message: the successful run adds none.
            Assert.Single(mensagens);
        }

        /// <summary>mostra a janela principal e espera o fim do Shown (atualização do dia e checagem da versão)</summary>
        static void abrePrincipal()
        {
            frmPrincipal principal = new frmPrincipal();
            bool bMostrada = false;
            principal.Shown += delegate { bMostrada = true; };  // depois do tratador do programa
            principal.Show();
            espera(() => bMostrada, 60000);
            Assert.True(bMostrada);
            // Closed so each call builds a fresh window and runs Shown again.
            principal.Close();
        }

        [Fact]
        public void AberturaDaJanelaPrincipalAtualizaUmaVezPorDia()
        {
            Informacoes inf = new Informacoes();
            inf.gravaUsuarioLocal("joao", "1234", 101, "joao.silva@meltavo.example");
            inf.gravaDataAtualiz();
            inf.fechar();

            // já atualizado hoje: as tabelas ficam como estão
            abrePrincipal();
            // Today's date is already recorded, so nothing is downloaded and the tables stay
            // empty.
            Assert.Equal("0 0 0 0 0", contagens());

            // sem data gravada: atualiza
            valor("delete from parametros");
            abrePrincipal();
            Assert.Equal("5 3 2 8 3", contagens());
            // date() drops the time part, so only the day is compared.
            Assert.Equal(sHoje, valor("select date(ult_atualiz_xml) from parametros"));
            Assert.Empty(mensagens);
        }

        [Fact]
        public void EnviarPedidosMandaOsMarcadosPorFtp()
        {
            carregaTabelas();
            criaPedidos();

            // Cancelar: nada é enviado
            responder(f => clica(f, "btnCancelar"));
            menu("mnuEnviarPedidos");
            Assert.Empty(mensagens);
            Assert.Empty(enviados());
            Assert.Equal("1 - | 1 - | 1 -", coluna("situacao || ' ' || ifnull(date(data_envio), '-')"));

            // o arquivo do pedido não pode ser gravado: mostra o erro, e nada é enviado
            Directory.CreateDirectory(Path.Combine(sPasta, "101pedido2.xml"));
            envia(2);
            Assert.Single(mensagens);
            Assert.NotEqual("Pedidos Enviados com sucesso", mensagens[0]);
            Assert.Empty(enviados());
            // The failure with order 2 must leave all three orders unsent.
            Assert.Equal("1 - | 1 - | 1 -", coluna("situacao || ' ' || ifnull(date(data_envio), '-')"));
            // Cleared so the next checks see only the next send's messages.
            mensagens.Clear();

            envia(1, 3);
            Assert.Equal(new[] { "Pedidos Enviados com sucesso" }, mensagens);
            Assert.Equal(new[] { "101pedido1.xml", "101pedido3.xml" }, enviados());
            XElement xml = XElement.Load(Path.Combine(sFtp, "pedidos", "101pedido1.xml"));
            Assert.Equal(new[] { "101" }, xml.Elements().Select(l => (string)l.Element("cod_repres")).Distinct());
            // The file holds one element per item, in ped_item insertion order.
            Assert.Equal(new[] { "PAR-001", "POR-002" }, xml.Elements().Select(l => (string)l.Element("it_codigo")));
            // Sent orders get situacao 2 and today's date; order 2 stays unsent.
            Assert.Equal("2 " + sHoje + " | 1 - | 2 " + sHoje, coluna("situacao || ' ' || ifnull(date(data_envio), '-')"));
        }

        [Fact]
        public void MarcarPedidosComoEnviadosMarcaOsNaoEnviados()
        {
            criaPedidos();
            // An order already marked sent keeps its own date; only unsent ones get today's.
            valor("update ped_venda set situacao = 2, data_envio = '2024-01-02 00:00:00' where id = 2");

            menu("mnuPedidosEnviados");
            Assert.Equal("2 " + sHoje + " | 2 2024-01-02 | 2 " + sHoje, coluna("situacao || ' ' || ifnull(date(data_envio), '-')"));
            // Marking as sent uploads no file.
            Assert.Empty(enviados());
        }

        [Fact]
        public void VerificarPedidosGravaNumeroESituacaoDoErp()
        {
            carregaTabelas();
            criaPedidos();
            envia(1, 2);

            menu("mnuVerificarPedidos");
            // Order 3 was not sent, so it gets no number.
            Assert.Equal(numeroNoErp(1) + " | " + numeroNoErp(2) + " | -", coluna("num_pedido"));
            // 1 is shown as "Aberto"; the unsent order keeps 0.
            Assert.Equal("1 | 1 | 0", coluna("sit_ped"));

            // a janela de pedidos abre no primeiro pedido e mostra a situação como texto
            frmPedidos frm = new frmPedidos();
            frm.Show();
            Assert.Equal(numeroNoErp(1), campo<TextBox>(frm, "txtNumPedido").Text);
            Assert.Equal("Aberto", campo<TextBox>(frm, "txtSitPed").Text);
            frm.Close();
        }

        [Fact]
        public void VerificarVersaoBaixaANovaVersaoDoFtp()
        {
            menu("mnuVerificarVersao");
            Assert.Equal(new[] { "Você ja possui a ultima versão" }, mensagens);

            // Raises the version in the ERP data; the pattern accepts any spacing after the colon.
            File.WriteAllText(sDadosErp, Regex.Replace(sDadosOriginais, "\"versao\":\\s*\"[^\"]*\"", "\"versao\": \"2.3.4\""));
            string sJanela = null;
            // Sim accepts the update, the handler drives the update window, and Ok closes the
            // final message.
            responder(Sim, f =>
            {
                sJanela = f.GetType().Name;
                clica(f, "btnAtualizar");
                f.Close();
            }, Ok);
            menu("mnuVerificarVersao");
            // Index 1 because index 0 is the earlier up-to-date message; the trailing space is
            // part of the text.
            Assert.Equal("Nova Versão disponivel: 2.3.4, Atualizar agora? ", mensagens[1]);
            Assert.Equal("frmAtualizacao", sJanela);
            Assert.Equal(File.ReadAllBytes(Path.Combine(sFtp, "TorroZa_V2.3.4.exe")), File.ReadAllBytes(Path.Combine(sPasta, "TorroZa_V2.3.4.exe")));
            // o instalador baixado não executa no Mono: a mensagem do erro é a última
            Assert.Equal(3, mensagens.Count);
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f.Visible);
        }
    }
}
