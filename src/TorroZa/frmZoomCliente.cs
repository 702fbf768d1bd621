using System;
using System.Windows.Forms;

namespace TorroZa
{
    /// <summary>
    /// Pesquisa de clientes: cod_emitente recebe o código do cliente escolhido (0 se nenhum)
    /// </summary>
    public class frmZoomCliente : frmZoom
    {
        public int cod_emitente = 0;

        public frmZoomCliente()
        {
            sSqlZoom = "SELECT cod_emitente AS \"Código\", nome_emit AS \"Nome\", cnpj AS \"CNPJ\" FROM emitente";
            sCamposFiltro = new string[] { "nome_emit", "cod_emitente", "cnpj" };
            sOrdem = "ORDER BY nome_emit";
        }

        protected override void escolheLinha(DataGridViewRow linha)
        {
            cod_emitente = Convert.ToInt32(linha.Cells[0].Value);
        }
    }
}
