using System.Collections;
using System.Linq;
using Xunit;

namespace TorroZa.Tests
{
    /// <summary>Regras sem tela: situação do pedido no ERP e quebra de texto em linhas (observação do PDF)</summary>
    public class TesteRegras
    {
        [Fact]
        public void SituacaoPedidoDescreveOsCodigosDoErp()
        {
            SituacaoPedido st = new SituacaoPedido();
            // Index 0 maps to the empty text and codes 1 to 7 map in order; each code is passed as
            // its decimal string.
            string[] descricoes = { "", "Aberto", "Atendido Parcial", "Atendido Total", "Pendente", "Suspenso", "Cancelado", "Faturado Balcão" };
            for (int i = 0; i < descricoes.Length; i++)
            {
                Assert.Equal(descricoes[i], st.situacaoPedido(i.ToString()));
            }
            // An empty code gives the empty text instead of failing.
            Assert.Equal("", st.situacaoPedido(""));
        }

        static string[] quebra(string sTexto, int iTamanho)
        {
            ArrayList linhas = new StringTools().quebraEmLinhas(sTexto, iTamanho);
            // Every line must fit within iTamanho, checked before comparing content; a failure
            // reports the offending line.
            Assert.All(linhas.Cast<string>(), l => Assert.True(l.Length <= iTamanho, l));
            return linhas.Cast<string>().ToArray();
        }

        [Fact]
        public void QuebraEmLinhasRespeitaTamanhoEspacosEQuebrasDoTexto()
        {
            // quebra nos espaços, sem passar do tamanho
            Assert.Equal(new[] { "o pedido", "deve ser", "entregue", "pela manhã" }, quebra("o pedido deve ser entregue pela manhã", 10));
            // mantém as quebras de linha do próprio texto
            Assert.Equal(new[] { "linha um", "linha dois", "fim" }, quebra("linha um\r\nlinha dois\nfim", 20));
            // palavra maior que a linha é cortada no tamanho
            Assert.Equal(new[] { "x", "ABCDEFGHIJ", "KLMNOPQRST", "UVWXY" }, quebra("x ABCDEFGHIJKLMNOPQRSTUVWXY", 10));
            // texto vazio não gera linhas
            Assert.Empty(quebra("", 10));
        }
    }
}
