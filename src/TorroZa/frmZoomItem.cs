/*
 * Sets up the base zoom search over the item table, with its query, filter columns and ordering,
 * and captures the chosen row's code in escolheLinha.
 */
using System;
using System.Windows.Forms;

namespace TorroZa
{
    /// <summary>
    /// Pesquisa de itens: it_codigo recebe o item escolhido ("" se nenhum)
    /// </summary>
    public class frmZoomItem : frmZoom
    {
        public string it_codigo = "";

        public frmZoomItem()
        {
            sSqlZoom = "SELECT it_codigo AS \"Item\", desc_item AS \"Descrição\", un AS \"Un\" FROM item";
            sCamposFiltro = new string[] { "it_codigo", "desc_item" };
            sOrdem = "ORDER BY it_codigo";
        }

        protected override void escolheLinha(DataGridViewRow linha)
        {
            // Cells[0] holds it_codigo, the first column of the SELECT.
            it_codigo = linha.Cells[0].Value.ToString();
        }
    }
}
