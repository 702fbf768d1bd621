/*
 * Sets up the base zoom search over sales orders, joined to emitente for the client name, and
 * captures the chosen order's internal id.
 */
using System;
using System.Windows.Forms;

namespace TorroZa
{
    /// <summary>
    /// Pesquisa de pedidos: id recebe o nr interno do pedido escolhido (0 se nenhum)
    /// </summary>
    public class frmZoomPedido : frmZoom
    {
        public long id = 0;

        public frmZoomPedido()
        {
            // The LEFT JOIN keeps orders that have no matching client, and any situacao value
            // other than 1 or 2 shows as an empty string.
            sSqlZoom = "SELECT ped_venda.id AS \"Nr Interno\", ped_venda.nr_pedrep AS \"Nr Pedido Rep\", " +
                       "       ped_venda.cod_emitente AS \"Cliente\", emitente.nome_emit AS \"Nome\", " +
                       "       strftime('%d/%m/%Y', ped_venda.data) AS \"Data\", " +
                       "       CASE ped_venda.situacao WHEN 1 THEN 'Não Enviado' WHEN 2 THEN 'Enviado' ELSE '' END AS \"Situação\" " +
                       "FROM ped_venda LEFT JOIN emitente on ped_venda.cod_emitente = emitente.cod_emitente";
            sCamposFiltro = new string[] { "ped_venda.nr_pedrep", "emitente.nome_emit", "ped_venda.id" };
            sOrdem = "ORDER BY ped_venda.id";
        }

        protected override void escolheLinha(DataGridViewRow linha)
        {
            // Cells[0] holds ped_venda.id, the first column of the SELECT.
            id = Convert.ToInt64(linha.Cells[0].Value);
        }
    }
}
