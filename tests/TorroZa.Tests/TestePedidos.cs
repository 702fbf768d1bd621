/*
 * Drives the order screen frmPedidos the way a user would, on top of the Ambiente base: each test
 * gets a fresh working folder and database, and the constructor loads the representative and
 * tables into it. Tests fill text boxes and grid cells, run private handlers by reflection, and
 * click buttons. A modal dialog is answered by queuing an action with responder before the click
 * that opens it. The helpers stack up: digita edits one grid cell, digitaItem types one item line,
 * and gravaPedido includes and saves a whole order. Results are checked on screen through texto
 * and linhasGrid, and in the database through consulta.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TorroZa.Tests
{
    /// <summary>Tela de pedidos (frmPedidos) e as janelas que ela abre, usadas como o usuário usa</summary>
    public class TestePedidos : Ambiente
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this runs once per test. The Ambiente
        /// constructor runs first, which means the database already exists when the tables are
        /// loaded.
        /// </summary>
        public TestePedidos()
        {
            carregaTabelas();
        }

        /// <summary>abre a tela de pedidos (o Load mostra o primeiro pedido)</summary>
        static frmPedidos abreTela()
        {
            // Load only runs when the form is first shown, so without Show the first order would
            // not be displayed.
            frmPedidos frm = new frmPedidos();
            frm.Show();
            return frm;
        }

        static string texto(Form frm, string sCampo)
        {
            // A misspelled control name makes campo's GetField return null, so the test fails with
            // a NullReferenceException rather than a failed assertion.
            return campo<TextBox>(frm, sCampo).Text;
        }

        /// <summary>digita o código do cliente e sai do campo</summary>
        static void informaCliente(frmPedidos frm, string sCliente)
        {
            campo<TextBox>(frm, "txtCodCliente").Text = sCliente;
            // Setting Text does not raise Leave, so the handler is called directly with the form
            // as sender, the way the event would call it; this is what fills the customer name,
            // payment condition, price table and discount.
            chama(frm, "TxtCodClienteLeave", frm, EventArgs.Empty);
        }

        /// <summary>
        /// digita o item (e a quantidade, se ainda houver a linha) na linha nova do grid: CellValidating e
        /// CellEndEdit da tela rodam no EndEdit, e o que a tela deixa para depois, quando o grid termina
        /// </summary>
        static void digitaItem(frmPedidos frm, string sItem, string sQtd)
        {
            DataGridView grid = campo<DataGridView>(frm, "gridItens");
            // The new row's index and the row count are taken before typing. If the item is
            // accepted, the new row becomes a real row at the same index and the count grows by
            // one.
            int iLinha = grid.NewRowIndex;
            int iLinhas = grid.Rows.Count;
            digita(grid, iLinha, 1, sItem);
            // The quantity is only typed when the item added a row. A refused item, such as a
            // duplicate, leaves iLinha as the new row again, and typing there would start a blank
            // line; passing null for sQtd skips it on purpose.
            if (sQtd != null && grid.Rows.Count > iLinhas) digita(grid, iLinha, 3, sQtd);
        }

        static void digita(DataGridView grid, int iLinha, int iColuna, string sTexto)
        {
            // Column 1 holds the item code and column 3 the quantity. BeginEdit returns false when
            // the cell cannot be edited, which fails the test here instead of silently typing
            // nowhere.
            grid.CurrentCell = grid.Rows[iLinha].Cells[iColuna];
            Assert.True(grid.BeginEdit(true));
            grid.EditingControl.Text = sTexto;
            grid.EndEdit();
            // DoEvents runs what the screen posted for after the edit; a modal message raised
            // along the way is answered by the Ambiente timer.
            Application.DoEvents();
        }

        /// <summary>inclui e salva um pedido pela tela; sItensQtds: item, quantidade, item, quantidade...</summary>
        static void gravaPedido(frmPedidos frm, string sCliente, string sNrPedRep, params string[] sItensQtds)
        {
            clica(frm, "btnIncluir");
            informaCliente(frm, sCliente);
            campo<TextBox>(frm, "txtNrPedRep").Text = sNrPedRep;
            // Arguments are read in pairs, item then quantity. An odd count throws
            // IndexOutOfRangeException on the last item.
            for (int i = 0; i < sItensQtds.Length; i += 2) digitaItem(frm, sItensQtds[i], sItensQtds[i + 1]);
            clica(frm, "btnSalvar");
        }

        /// <summary>linhas do grid (sem a linha nova), cada uma com as colunas pedidas separadas por "|"</summary>
        static List<string> linhasGrid(frmPedidos frm, params string[] sColunas)
        {
            // Convert.ToString turns a null cell into "", so a line without an item shows as "|6".
            return campo<DataGridView>(frm, "gridItens").Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
                .Select(r => string.Join("|", sColunas.Select(c => Convert.ToString(r.Cells[c].Value)))).ToList();
        }

        /// <summary>três pedidos gravados direto no banco (1001/PAR-001, 1002/CHA-005, 1003/ARR-003)</summary>
        static void inserePedidos()
        {
            using (SQLiteConnection con = conexao.getInstancia().getConexao())
            {
                con.Open();
                string[,] pedidos = { { "1001", "R-1", "T01", "PAR-001" }, { "1002", "R-2", "T02", "CHA-005" }, { "1003", "R-3", "T01", "ARR-003" } };
                for (int i = 0; i < 3; i++)
                {
                    // Every test starts from an empty ped_venda, so these three orders get ids 1,
                    // 2 and 3 in insert order. The item rows rely on that through i + 1.
                    new SQLiteCommand("insert into ped_venda (cod_emitente, nr_pedrep, data, obs, situacao, nr_tabpre, perc_desco1) values (" +
                                      pedidos[i, 0] + ", '" + pedidos[i, 1] + "', '2024-05-10', '', 1, '" + pedidos[i, 2] + "', 0)", con).ExecuteNonQuery();
                    new SQLiteCommand("insert into ped_item (id_ped_venda, it_codigo, qtd, preco, ipi) values (" + (i + 1) + ", '" + pedidos[i, 3] + "', 12, 1.5, 0)", con).ExecuteNonQuery();
                }
            }
        }

        /// <summary>a tela mostra o pedido sId com o único item sItem</summary>
        static void confereTela(frmPedidos frm, string sId, string sItem)
        {
            Assert.Equal(sId, texto(frm, "txtNrPedInt"));
            // Comparing against a one-element array also checks that the grid holds no other line.
            Assert.Equal(new[] { sItem }, linhasGrid(frm, "it_codigo"));
        }

        [Fact]
        public void NavegaPrimeiroAnteriorProximoUltimo()
        {
            inserePedidos();
            frmPedidos frm = abreTela();
            // Load shows the first order, id 1.
            confereTela(frm, "1", "PAR-001");
            Assert.Equal("Ferragens Santa Luzia Ltda", texto(frm, "txtNomeCliente"));
            clica(frm, "btnProximo");
            confereTela(frm, "2", "CHA-005");
            clica(frm, "btnProximo");
            confereTela(frm, "3", "ARR-003");
            clica(frm, "btnProximo");     // no último fica nele
            confereTela(frm, "3", "ARR-003");
            clica(frm, "btnAnterior");
            confereTela(frm, "2", "CHA-005");
            clica(frm, "btnPrimeiro");
            confereTela(frm, "1", "PAR-001");
            clica(frm, "btnAnterior");    // no primeiro fica nele
            confereTela(frm, "1", "PAR-001");
            clica(frm, "btnUltimo");
            confereTela(frm, "3", "ARR-003");
            Assert.Equal("Materiais Paraná Comércio Ltda", texto(frm, "txtNomeCliente"));
        }

        [Fact]
        public void LocalizaEVaParaMostramOPedidoEscolhido()
        {
            inserePedidos();
            frmPedidos frm = abreTela();
            // The answer is queued before the click because the search window is modal and the
            // click only returns after it closes. The filter "Construtor" leads to order 2.
            responder(f => { campo<TextBox>(f, "txtFiltro").Text = "Construtor"; clica(f, "btnOk"); });
            clica(frm, "btnLocalizar");
            confereTela(frm, "2", "CHA-005");
            Assert.Equal("Casa do Construtor Ribeirão ME", texto(frm, "txtNomeCliente"));

            // o Vá Para num pedido enviado não deixa modificar nem excluir
            consulta("update ped_venda set situacao = 2 where id = 3");
            responder(f => { campo<TextBox>(f, "txtNrPedido").Text = "3"; clica(f, "btnOk"); });
            // Order 3 was just marked situacao 2 in the database, and the screen reads that when
            // it jumps to it.
            clica(frm, "btnVaPara");
            confereTela(frm, "3", "ARR-003");
            Assert.False(campo<Button>(frm, "btnModificar").Enabled || campo<Button>(frm, "btnExcluir").Enabled);

            // cancelado, o Vá Para não muda o pedido
            clica(frm, "btnVaPara");
            confereTela(frm, "3", "ARR-003");
        }

        [Fact]
        public void IncluiPedidoCalculaPrecoMultiploETotalEGrava()
        {
            frmPedidos frm = abreTela();
            clica(frm, "btnIncluir");
            informaCliente(frm, "1001");
            Assert.Equal("Ferragens Santa Luzia Ltda", texto(frm, "txtNomeCliente"));
            Assert.Equal("30 dias", texto(frm, "txtDescCondPagto"));
            Assert.Equal("T01", texto(frm, "txtNrTabPre"));
            campo<TextBox>(frm, "txtNrPedRep").Text = "R-100";

            // preço = preço da tabela + IPI - desconto do cliente (5%); quantidade arredondada ao múltiplo
            digitaItem(frm, "PAR-001", "3");
            // o segundo pela pesquisa de itens: duplo clique na célula do item da linha nova
            DataGridView grid = campo<DataGridView>(frm, "gridItens");
            // The search opens from a double click on the item cell of the new row, so that row is
            // made current first.
            int iLinha = grid.NewRowIndex;
            grid.CurrentCell = grid.Rows[iLinha].Cells[1];
            responder(f => { campo<TextBox>(f, "txtFiltro").Text = "Broca"; clica(f, "btnOk"); });
            // The handler is called with column 1 and the new row's index, as a left double click
            // would raise it. The queued answer filters by "Broca" and confirms.
            chama(frm, "GridItensCellMouseDoubleClick", grid, new DataGridViewCellMouseEventArgs(1, iLinha, 0, 0, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0)));
            // EndEdit commits the item the search put in the cell, which runs the same validation
            // as typing it.
            grid.EndEdit();
            Application.DoEvents();
            // 7 is typed, but the grid expects 12 for BRO-004 because the quantity is rounded up
            // to the table's multiple; 3 for PAR-001 stays 3.
            digita(grid, iLinha, 3, "7");
            Assert.Equal(new[] { "PAR-001|Parafuso sextavado M8 x 40 zincado|3.00|47.97|10.00",
                                 "BRO-004|Broca aço rápido 8 mm|12.00|12.77|5.00" },
                         linhasGrid(frm, "it_codigo", "desc_item", "qtd", "preco", "ipi"));
            // 3 × 47.97 = 143.91, plus 12 × 12.77 = 153.24, gives 297.15.
            Assert.Equal("297.15", texto(frm, "txtTotalPedido"));

            clica(frm, "btnSalvar");
            Assert.Empty(mensagens);
            Assert.Equal("1", texto(frm, "txtNrPedInt"));
            // perc_desco1 keeps the customer's 5% discount, and situacao starts at 1.
            Assert.Equal(new[] { "1|1001|R-100|T01|5|1" }, consulta("select id, cod_emitente, nr_pedrep, nr_tabpre, perc_desco1, situacao from ped_venda"));
            Assert.Equal(new[] { "1|PAR-001|3|47.97|10", "1|BRO-004|12|12.77|5" },
                         consulta("select id_ped_venda, it_codigo, qtd, preco, ipi from ped_item order by rowid"));
        }

        [Fact]
        public void RecusaPedidoSemClienteEItemRepetido()
        {
            frmPedidos frm = abreTela();
            clica(frm, "btnIncluir");
            // Saving with no customer only shows a message and writes nothing.
            clica(frm, "btnSalvar");
            Assert.Equal(new[] { "Informe um cliente" }, mensagens);

            // o código digitado em minúsculas, o repetido na linha nova e numa linha que já existe
            informaCliente(frm, "1002");
            // The code is typed in lower case, but the grid shows PAR-001.
            digitaItem(frm, "par-001", "6");
            digitaItem(frm, "CHA-005", "1");
            digitaItem(frm, "PAR-001", null);
            digita(campo<DataGridView>(frm, "gridItens"), 1, 1, "PAR-001");
            Assert.Equal(new[] { "Item: PAR-001 ja esta la Lista", "Item: PAR-001 ja esta la Lista" }, mensagens.Skip(1));
            Assert.Equal(new[] { "PAR-001|6.00" }, linhasGrid(frm, "it_codigo", "qtd"));
            Assert.Empty(consulta("select id from ped_venda"));

            // a quantidade digitada na linha nova antes do item, e de novo na mesma linha
            DataGridView grid = campo<DataGridView>(frm, "gridItens");
            int iLinha = grid.NewRowIndex;
            // With no item on the row, the first quantity turns the new row into a real row. The
            // second typing then edits that same row, so the grid shows one line with empty item
            // and the raw "6".
            digita(grid, iLinha, 3, "5");
            digita(grid, iLinha, 3, "6");
            Assert.Equal(new[] { "PAR-001|6.00", "|6" }, linhasGrid(frm, "it_codigo", "qtd"));

            // um desconto que não é número, numa tabela que usa desconto
            informaCliente(frm, "1001");
            // Leaving the table field decides whether the table uses a discount, so it must run
            // before the discount is typed.
            chama(frm, "txtNrTabPre_Leave", frm, EventArgs.Empty);
            campo<TextBox>(frm, "txtDesconto").Text = "dez";
            chama(frm, "txtDesconto_Leave", frm, EventArgs.Empty);
            Assert.Equal("Digite somente Numeros", mensagens.Last());
            // A non-numeric discount is replaced by "0" after the message.
            Assert.Equal("0", texto(frm, "txtDesconto"));
        }

        [Fact]
        public void ClientePeloZoomMostraCondicaoDePagamento()
        {
            frmPedidos frm = abreTela();
            clica(frm, "btnIncluir");
            responder(f => { campo<TextBox>(f, "txtFiltro").Text = "Santa"; clica(f, "btnOk"); });
            // The customer search fills the code, name, payment condition, table and a discount
            // formatted with two decimals.
            clica(frm, "btnBuscaCliente");
            Assert.Equal("1001", texto(frm, "txtCodCliente"));
            Assert.Equal("Ferragens Santa Luzia Ltda", texto(frm, "txtNomeCliente"));
            Assert.Equal("2", texto(frm, "txtCodCondPagto"));
            Assert.Equal("30 dias", texto(frm, "txtDescCondPagto"));
            Assert.Equal("T01", texto(frm, "txtNrTabPre"));
            Assert.Equal("5.00", texto(frm, "txtDesconto"));
        }

        [Fact]
        public void ModificaPedidoCancelaOuGrava()
        {
            frmPedidos frm = abreTela();
            gravaPedido(frm, "1001", "R-1", "PAR-001", "2");

            // Cancelar volta ao que foi gravado
            clica(frm, "btnModificar");
            Assert.False(campo<TextBox>(frm, "txtObs").ReadOnly);
            campo<TextBox>(frm, "txtObs").Text = "Entregar pela manhã";
            digitaItem(frm, "CHA-005", "3");
            // Cancel discards both the typed observation and the added line, reloading what was
            // saved.
            clica(frm, "btnCancelar");
            Assert.Equal("", texto(frm, "txtObs"));
            Assert.Equal(new[] { "PAR-001|2.00" }, linhasGrid(frm, "it_codigo", "qtd"));

            // Salvar grava observação e itens
            clica(frm, "btnModificar");
            campo<TextBox>(frm, "txtObs").Text = "Entregar pela manhã";
            digitaItem(frm, "CHA-005", "3");
            clica(frm, "btnSalvar");
            Assert.Empty(mensagens);
            Assert.Equal(new[] { "1|Entregar pela manhã" }, consulta("select id, obs from ped_venda"));
            // rowid order keeps the lines in the order they were typed.
            Assert.Equal(new[] { "1|PAR-001|2", "1|CHA-005|3" }, consulta("select id_ped_venda, it_codigo, qtd from ped_item order by rowid"));
            Assert.Equal(new[] { "PAR-001|2.00", "CHA-005|3.00" }, linhasGrid(frm, "it_codigo", "qtd"));
        }

        [Fact]
        public void ExcluiPedidoEItensSoComConfirmacao()
        {
            frmPedidos frm = abreTela();
            gravaPedido(frm, "1001", "R-1", "PAR-001", "2");
            gravaPedido(frm, "1002", "R-2", "CHA-005", "1");
            gravaPedido(frm, "1003", "R-3", "BRO-004", "6");
            // After the third save the screen shows order 3, so this moves to order 2.
            clica(frm, "btnAnterior");

            // With No, the confirmation is still asked, so its text is recorded too; that is why
            // the message list later holds it twice.
            responder(Nao);
            clica(frm, "btnExcluir");
            Assert.Equal(3, consulta("select id from ped_venda").Count);

            // o do meio: a tela vai para o próximo
            responder(Sim);
            clica(frm, "btnExcluir");
            Assert.Equal(new[] { "Excluir o Pedido?", "Excluir o Pedido?" }, mensagens);
            Assert.Equal(new[] { "1", "3" }, consulta("select id from ped_venda order by id"));
            Assert.Equal(new[] { "1|PAR-001", "3|BRO-004" }, consulta("select id_ped_venda, it_codigo from ped_item order by id_ped_venda"));
            // After deleting a middle order, the screen moves to the next one, 3.
            confereTela(frm, "3", "BRO-004");

            // o último: a tela vai para o anterior
            responder(Sim);
            clica(frm, "btnExcluir");
            Assert.Equal(new[] { "1" }, consulta("select id from ped_venda"));
            Assert.Equal(new[] { "1|PAR-001" }, consulta("select id_ped_venda, it_codigo from ped_item"));
            // After deleting the last order, there is no next one, so the screen moves to the
            // previous one, 1.
            confereTela(frm, "1", "PAR-001");
        }

        [Fact]
        public void CopiaPedidoParaOutroClienteENumero()
        {
            frmPedidos frm = abreTela();
            gravaPedido(frm, "1001", "R-1", "PAR-001", "2", "BRO-004", "6");

            responder(f =>
            {
                // cliente colado com letras: recusado, a janela continua aberta
                campo<TextBox>(f, "txtCodCliente").Text = "10a3";
                campo<TextBox>(f, "txtNrPedRep").Text = "R-9";
                // "10a3" is refused with a modal message, which Ambiente closes with its default
                // Cancel since the queue is empty. The window stays open for the second try.
                clica(f, "btnCopiar");
                campo<TextBox>(f, "txtCodCliente").Text = "1003";
                campo<TextBox>(f, "txtNrPedRep").Text = "R-9";
                clica(f, "btnCopiar");
            });
            clica(frm, "btnCopia");
            // The copy is only written to the database when it is saved, and it becomes order 2
            // with the original's table and items.
            clica(frm, "btnSalvar");
            Assert.Equal(new[] { "Informe o cliente e o nr do pedido do representante." }, mensagens);
            Assert.Equal(new[] { "1|1001|R-1|T01", "2|1003|R-9|T01" }, consulta("select id, cod_emitente, nr_pedrep, nr_tabpre from ped_venda order by id"));
            Assert.Equal(new[] { "2|PAR-001|2", "2|BRO-004|6" }, consulta("select id_ped_venda, it_codigo, qtd from ped_item where id_ped_venda = 2 order by rowid"));
            Assert.Equal(2, consulta("select it_codigo from ped_item where id_ped_venda = 1").Count);
            Assert.Equal("2", texto(frm, "txtNrPedInt"));
            Assert.Equal("Materiais Paraná Comércio Ltda", texto(frm, "txtNomeCliente"));
        }

        [Fact]
        public void ImprimeGeraPdfComCabecalhoEItens()
        {
            frmPedidos frm = abreTela();
            gravaPedido(frm, "1001", "R-1", "PAR-001", "2");
            // o PDF é gravado antes do Process.Start que o abre; aqui não há visualizador de PDF para o xdg-open
            // (e o caminho leva o "\\" do Windows): o Mono lança Win32Exception
            Exception erro = Record.Exception(() => clica(frm, "btnImprime"));
            Assert.True(erro == null || erro is System.ComponentModel.Win32Exception, Convert.ToString(erro));

            string sPdf = Path.Combine(sPasta, "Pedido1.pdf");
            Assert.True(File.Exists(sPdf));
            // A PDF file always begins with the ASCII bytes "%PDF-".
            Assert.Equal("%PDF-", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(sPdf), 0, 5));
            // texto do PDF (pdftotext, do pacote poppler-utils)
            ProcessStartInfo psi = new ProcessStartInfo("pdftotext", "\"" + sPdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true };
            string sTexto;
            using (Process p = Process.Start(psi))
            {
                // Reading all of the output before WaitForExit keeps the child from blocking on a
                // full pipe.
                sTexto = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
            }
            Assert.Contains("Nr Pedido Interno: 1", sTexto);
            Assert.Contains("Ferragens Santa Luzia Ltda", sTexto);
            Assert.Contains("PAR-001", sTexto);
        }
    }
}
