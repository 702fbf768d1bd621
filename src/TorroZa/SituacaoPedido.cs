/*
 * Maps an order situation code from the ERP to its label. Each of the strings "1" to "7" selects
 * one fixed text, and any other value, null included, falls to the empty string.
 */
namespace TorroZa
{
    /// <summary>
    /// Descrição da situação do pedido no ERP (Datasul EMS)
    /// </summary>
    public class SituacaoPedido
    {
        public string situacaoPedido(string sSitPed)
        {
            switch (sSitPed)
            {
                case "1": return "Aberto";
                case "2": return "Atendido Parcial";
                case "3": return "Atendido Total";
                case "4": return "Pendente";
                case "5": return "Suspenso";
                case "6": return "Cancelado";
                case "7": return "Faturado Balcão";
                default: return "";
            }
        }
    }
}
