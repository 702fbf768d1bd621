using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ClosedXML.Excel;
using Xunit;

namespace TorroZa.Tests
{
    /// <summary>Importação de pedidos de uma planilha e modelo de importação (menu Pedidos da janela principal)</summary>
    public class TesteExcel : Ambiente
    {
        public TesteExcel()
        {
            // The import checks clients, items and price tables, so these must already be loaded.
            carregaTabelas();
        }

        /// <summary>grava a planilha na pasta de trabalho: cabeçalhos na linha 1, linhas a partir da 2 (CNPJ como texto)</summary>
        string planilha(params object[][] linhas)
        {
            // Every call writes the same file name and overwrites the previous sheet.
            string sArquivo = Path.Combine(sPasta, "pedidos.xlsx");
            using (XLWorkbook wb = new XLWorkbook())
            {
                IXLWorksheet ws = wb.AddWorksheet("Plan1");
                string[] cabecalhos = { "CNPJ", "PEDIDO REPRES", "TABELA PRECO", "ITEM", "QUANTIDADE" };
                // These are the same headers, in the same order, that the import model writes (see
                // ModeloDeImportacaoTemOsCabecalhos).
                for (int c = 0; c < 5; c++) ws.Cell(1, c + 1).Value = cabecalhos[c];
                for (int l = 0; l < linhas.Length; l++)
                {
                    for (int c = 0; c < 5; c++)
                    {
                        object o = linhas[l][c];
                        // An int becomes a number and anything else is cast to string, so the CNPJ
                        // passed as a string stays text. Any other type, a double for example,
                        // throws InvalidCastException.
                        ws.Cell(l + 2, c + 1).Value = o is int ? (XLCellValue)(int)o : (XLCellValue)(string)o;
                    }
                }
                wb.SaveAs(sArquivo);
            }
            return sArquivo;
        }

        /// <summary>
        /// responde ao OpenFileDialog do Mono (um CommonDialog+DialogForm) como o usuário: digita a pasta
        /// na caixa "File name" (o único ComboBox editável) e clica em Open (o AcceptButton), o que entra
        /// na pasta; depois digita o caminho do arquivo e clica em Open. Entrar na pasta antes é preciso: o Mono
        /// abre na pasta lembrada em ~/.mono/mwf_config (a de um teste anterior, já apagada, vira ~/Desktop) e,
        /// se ela não existe, recusa o arquivo com uma mensagem modal que nenhuma resposta da fila atende.
        /// </summary>
        static Action<Form> abreArquivo(string sArquivo)
        {
            return f =>
            {
                // Single throws unless there is exactly one editable ComboBox. The exact type
                // check leaves out subclasses of ComboBox.
                ComboBox nome = f.Controls.OfType<ComboBox>()
                    .Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                foreach (string sTexto in new[] { Path.GetDirectoryName(sArquivo), sArquivo })
                {
                    nome.Text = sTexto;
                    ((Button)f.AcceptButton).PerformClick();
                }
                // não aceito (sem mensagem): fecha o diálogo para o teste falhar em vez de travar
                if (f.DialogResult != DialogResult.OK) f.DialogResult = DialogResult.Cancel;
            };
        }

        /// <summary>Pedidos → Importar Pedidos do Excel, escolhendo sArquivo e respondendo depois com as demais ações</summary>
        void importa(string sArquivo, params Action<Form>[] depois)
        {
            // The queue answers windows in the order they appear: the file dialog first, then the
            // others.
            responder(abreArquivo(sArquivo));
            responder(depois);
            menu("mnuImportarExcel");
        }

        [Fact]
        public void ImportaPlanilhaComPrecoEMultiplo()
        {
            importa(planilha(
                new object[] { "11222333000181", "P1", "T01", "PAR-001", 2 },
                new object[] { "11222333000181", "P1", "T01", "BRO-004", 7 },
                new object[] { "33444555000181", "P2", "T01", "ARR-003", 5 }));

            // The text must match exactly, spelling included.
            Assert.Equal(new[] { "Importacao realiada com Sucesso." }, mensagens);
            // The first sheet row holds PAR-001, quantity 2. BRO-004 at 7 and ARR-003 at 5 both
            // become 12, the table's multiple, while 2 of PAR-001 stays 2. The CNPJ ending 0181
            // with "11222333" maps to client 1001, which has a 5% discount.
            Assert.Equal(new[] { "1001|P1|T01|1|5", "1003|P2|T01|1|0" },
                consulta("select cod_emitente, nr_pedrep, nr_tabpre, situacao, perc_desco1 from ped_venda order by nr_pedrep"));
            // preço com IPI e desconto do cliente, quantidade arredondada para o múltiplo da tabela
            Assert.Equal(new[] { "P1|BRO-004|12|12.77|5", "P1|PAR-001|2|47.97|10", "P2|ARR-003|12|0.35|0" },
                consulta("select v.nr_pedrep, i.it_codigo, i.qtd, i.preco, i.ipi from ped_item i " +
                         "join ped_venda v on v.id = i.id_ped_venda order by v.nr_pedrep, i.it_codigo"));
        }

        [Fact]
        public void PlanilhaComErrosNaoImportaNadaEListaAsLinhas()
        {
            List<string> grade = new List<string>();
            importa(planilha(
                new object[] { "11222333000181", "P1", "T01", "PAR-001", 2 },
                new object[] { "99888777000100", "P2", "T01", "PAR-001", 1 },
                new object[] { "33444555000181", "P3", "T01", "XYZ-999", 1 }),
                f =>
                {
                    // outra janela no lugar da grade de erros (a mensagem de sucesso) é só fechada
                    if (!(f is frmGridErros)) { f.DialogResult = DialogResult.Cancel; return; }
                    foreach (DataGridViewRow r in campo<DataGridView>(f, "gridErros").Rows)
                        grade.Add(r.Cells["Linha"].Value + "|" + r.Cells["Descricao"].Value);
                    clica(f, "btnFechar");
                });

            Assert.Empty(consulta("select id from ped_venda"));
            Assert.Empty(consulta("select it_codigo from ped_item"));
            // Line numbers are sheet rows: the header is row 1, so the second data row is row 3.
            // One row can give several errors. The valid row 2 is still not imported.
            string[] esperados =
            {
                "3|Cnpj invalido 99888777000100",
                "4|Item: XYZ-999 inválido",
                "4|Item: XYZ-999 não pertence a tabela: T01",
            };
            XmlDocument log = new XmlDocument();
            log.Load(Path.Combine(sPasta, "logErroExcel.xml"));
            Assert.Equal(esperados, log.SelectNodes("/Erros/Registro").Cast<XmlNode>()
                .Select(n => n["Linha"].InnerText + "|" + n["Descricao"].InnerText));
            Assert.Equal(esperados, grade);
            // The errors go only to the grid and the XML log, never to a message box.
            Assert.Empty(mensagens);
        }

        [Fact]
        public void ModeloDeImportacaoTemOsCabecalhos()
        {
            menu("mnuModeloImportacao");

            Assert.Empty(mensagens);
            // Pasta1.xlsx exists because the workbook from Workbooks.Add is saved on every change
            // while Excel is visible.
            using (FileStream fs = new FileStream(Path.Combine(sPasta, "Pasta1.xlsx"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (XLWorkbook wb = new XLWorkbook(fs))
            {
                IXLWorksheet ws = wb.Worksheet(1);
                Assert.Equal(new[] { "CNPJ", "PEDIDO REPRES", "TABELA PRECO", "ITEM", "QUANTIDADE" },
                    Enumerable.Range(1, 5).Select(c => ws.Cell(1, c).GetString()));
                // The model must have no columns after QUANTIDADE.
                Assert.Equal(5, ws.LastColumnUsed().ColumnNumber());
            }
        }
    }
}
