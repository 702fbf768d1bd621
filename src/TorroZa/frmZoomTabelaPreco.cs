using System;
using System.Windows.Forms;

namespace TorroZa
{
    /// <summary>
    /// Pesquisa de tabelas de preço: nr_tabpre recebe a tabela escolhida ("" se nenhuma)
    /// </summary>
    public class frmZoomTabelaPreco : frmZoom
    {
        public string nr_tabpre = "";

        public frmZoomTabelaPreco()
        {
            sSqlZoom = "SELECT nr_tabpre AS \"Tabela\", descricao AS \"Descrição\" FROM tb_preco";
            sCamposFiltro = new string[] { "nr_tabpre", "descricao" };
            sOrdem = "ORDER BY nr_tabpre";
        }

        protected override void escolheLinha(DataGridViewRow linha)
        {
            nr_tabpre = linha.Cells[0].Value.ToString();
        }
    }
}
