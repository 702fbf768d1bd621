/*
 * Wraps text into a list of lines no longer than a given width. CRLF is first turned into LF, each
 * paragraph is wrapped on its own, words are joined with single spaces, and any word longer than
 * the width is cut into pieces of exactly that width.
 */
using System;
using System.Collections;

namespace TorroZa
{
    public class StringTools
    {
        /// <summary>
        /// Quebra o texto em linhas de no máximo iTamanho caracteres, nos espaços quando possível
        /// </summary>
        public ArrayList quebraEmLinhas(string sTexto, int iTamanho)
        {
            ArrayList arrLinhas = new ArrayList();
            // texto vazio não gera linhas
            if (sTexto == "")
            {
                return arrLinhas;
            }

            // Every paragraph adds at least one line, even a blank one, so "a\n\nb" gives the
            // three lines "a", "" and "b".
            foreach (string sParagrafo in sTexto.Replace("\r\n", "\n").Split('\n'))
            {
                string sLinha = "";
                foreach (string sPalavra in sParagrafo.Split(' '))
                {
                    string sResto = sPalavra;
                    // palavra maior que a linha: quebra no tamanho
                    while (sResto.Length > iTamanho)
                    {
                        if (sLinha != "")
                        {
                            arrLinhas.Add(sLinha);
                        }
                        arrLinhas.Add(sResto.Substring(0, iTamanho));
                        sResto = sResto.Substring(iTamanho);
                        sLinha = "";
                    }

                    if (sLinha == "")
                    {
                        sLinha = sResto;
                    }
                    else if (sLinha.Length + 1 + sResto.Length <= iTamanho)
                    {
                        sLinha = sLinha + " " + sResto;
                    }
                    else
                    {
                        arrLinhas.Add(sLinha);
                        sLinha = sResto;
                    }
                }
                arrLinhas.Add(sLinha);
            }
            return arrLinhas;
        }
    }
}
