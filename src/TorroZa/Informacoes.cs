/*
 * Runs the local data side of a sales-order desktop client over one SQLite connection, taken from
 * conexao.getInstancia().getConexao(), which the constructor opens and fechar closes; every other
 * method assumes it is open. Reference tables (items, payment conditions, customers, item prices,
 * price tables) arrive as XML files over FTP and replace the local rows table by table, each
 * inside its own transaction. Orders enter the ped_venda and ped_item tables from a validated
 * Excel sheet, leave as XML files uploaded over FTP, and get their server order number and status
 * back from HTTP services whose URLs TipoConexao.tipoConexao builds. The single usuario row,
 * written by a successful remote login, supplies the cod_repres that names the customer download
 * file and each uploaded order file. Errors are mostly shown in message boxes rather than
 * returned, so many methods report failure only through a false, zero or null result.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;
using System.Configuration;
using System.Net;
using System.IO;
using System.Xml;
using System.Text;
using System.Reflection;
using System.Globalization;
using Excel = Microsoft.Office.Interop.Excel;
using System.Collections;


namespace TorroZa
{
    public class Informacoes
    {
        /// <summary>
        /// Assigned by the field initializer before the constructor body runs; every method of this
        /// class issues its commands on this one connection, so it must stay open between
        /// construction and fechar.
        /// </summary>
        public SQLiteConnection conSqllite = conexao.getInstancia().getConexao();
        /// <summary>
        /// Decrypts the FTP user, password and base URL read from appSettings each time they are
        /// needed; a missing key makes AppSettings return null and the following ToString throw.
        /// </summary>
        Criptografia cripto = new Criptografia();
        /// <summary>
        /// IsConnected gates every network method here; when it is false they show a message or
        /// return false without touching the network.
        /// </summary>
        ConexaoInternet conexaoInternet = new ConexaoInternet();

        public Informacoes()
        {
            // Opening here is what lets all later methods run commands without opening the
            // connection themselves.
            this.conSqllite.Open();
        }

        public void fechar()
        {
            this.conSqllite.Close();
        }

        /// <summary>
        /// Returns true exactly when the usuario table has no rows; SQLite returns count(*) as a
        /// 64-bit integer, hence the cast to long.
        /// </summary>
        public bool primeiroAcesso()
        {
            string SQL = "SELECT count(*) FROM usuario";
            SQLiteCommand SQLTest = new SQLiteCommand(SQL, conSqllite);
            bool bReturn;
            if ((long)SQLTest.ExecuteScalar() == 0)
                bReturn = true;
            else
                bReturn = false;

            return bReturn;
        }

        /// <summary>
        /// The insert lists no column names, so the values must match the usuario column order:
        /// user, password, representative code, email. The code is an int concatenated into the
        /// SQL, while the strings go as parameters. Returns true when one or more rows were
        /// inserted.
        /// </summary>
        public bool gravaUsuarioLocal(string usuario, string senha, int cod_repres, string sEmail)
        {
            string sSQL;
            sSQL = "insert into usuario values( @usuario, @senha, " + cod_repres.ToString() + ", @email )";
            SQLiteCommand cmd = new SQLiteCommand(sSQL, conSqllite);
            cmd.Parameters.AddWithValue("@usuario", usuario);
            cmd.Parameters.AddWithValue("@senha", senha);
            cmd.Parameters.AddWithValue("@email", sEmail);
            if (cmd.ExecuteNonQuery() > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Asks the web service to check the credentials and, on a row reporting OK, records the
        /// user locally through gravaUsuarioLocal. Returns the outcome of the last row processed,
        /// and shows the accumulated error text whenever the result is false.
        /// </summary>
        public bool loginMeltavo(string usuario, string senha, string sTipoConexao)
        {
            string sUrl = "";
            string sErro = "";

            bool bReturn = false;

            if (this.conexaoInternet.IsConnected())
            {
                try
                {
                    TipoConexao conexao = new TipoConexao();
                    // Uri.EscapeDataString keeps characters such as & or = in the user or password
                    // from splitting the query string.
                    sUrl = conexao.tipoConexao(sTipoConexao, "web00001?funcao=login&login=" + Uri.EscapeDataString(usuario) + "&senha=" + Uri.EscapeDataString(senha));
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(sUrl);
                    WebResponse response = request.GetResponse();
                    Stream receiveStream = response.GetResponseStream();

                    using (StreamReader sr = new StreamReader(receiveStream))
                    {

                        DataSet ds = new DataSet();
                        // ReadXml reads the response stream directly; the StreamReader is only
                        // there so the using block disposes the stream when done.
                        ds.ReadXml(receiveStream);

                        // Each returned row sets bReturn again, so with several rows only the last
                        // one decides the result.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {

                            // A row carrying this literal error text is recognised by its first
                            // column, before any lookup by column name, since such a row is
                            // handled without the desc_erro field.
                            if (dr.ItemArray[0].ToString() == "Erro WebSpeed do processo messenger (6019)")
                            {
                                // IndexOf returns 0 only when sErro already begins with the
                                // message, so only that case is skipped. Example: with sErro
                                // empty, IndexOf gives -1 and the text is appended; with sErro
                                // already starting with it, nothing is added.
                                if (sErro.IndexOf(dr.ItemArray[0].ToString()) != 0)
                                {
                                    sErro = sErro + dr.ItemArray[0].ToString() + "\n";
                                }

                                bReturn = false;
                            }
                            else
                            {
                                if (dr["desc_erro"].ToString() == "OK")
                                {
                                    bReturn = true;
                                    // On OK, the cod_erro column is stored as the local
                                    // representative code along with the password as typed and the
                                    // returned email. A non-numeric cod_erro throws here and lands
                                    // in the catch, giving false.
                                    gravaUsuarioLocal(usuario, senha, Convert.ToInt32(dr["cod_erro"]), dr["email"].ToString());
                                }
                                else
                                {
                                    if (sErro.IndexOf(dr["desc_erro"].ToString()) != 0)
                                    {
                                        sErro = sErro + dr["desc_erro"].ToString() + "\n";
                                    }

                                    bReturn = false;
                                }
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // The exception text is shown here, and the final false check then shows sErro
                    // too, which may still be empty at that point.
                    System.Windows.Forms.MessageBox.Show(ex.ToString());
                    bReturn = false;
                }
            }
            else
            {
                sErro = "Sem conexão com a internet";
                bReturn = false;
            }


            if (bReturn == false)
            {
                MessageBox.Show(sErro);
            }

            return bReturn;
        }

        /// <summary>
        /// Returns how many usuario rows match both the cod_usuario column and the password;
        /// callers get a count, not a bool, so any value above zero means a match.
        /// </summary>
        public long login(string usuario, string senha)
        {
            string SQL = "SELECT count(*) FROM usuario WHERE cod_usuario = @usuario" +
                          "   AND senha       = @senha";
            SQLiteCommand SQLTest = new SQLiteCommand(SQL, conSqllite);
            SQLTest.Parameters.AddWithValue("@usuario", usuario);
            SQLTest.Parameters.AddWithValue("@senha", senha);
            long iReturn;
            iReturn = (long)SQLTest.ExecuteScalar();
            return iReturn;
        }

        /// <summary>
        /// Downloads a whole FTP file into memory and returns it rewound to position 0, so
        /// DataSet.ReadXml reads from the start. Returns null when offline or when the request
        /// fails, after a message box.
        /// </summary>
        public Stream arquivoFtp(string arquivo)
        {
            if (conexaoInternet.IsConnected())
            {
                try
                {
                    FtpWebRequest request = (FtpWebRequest)WebRequest.Create(arquivo);
                    request.Method = WebRequestMethods.Ftp.DownloadFile;
                    // Credentials are decrypted on every call from the usuarioFtp and senhaFtp
                    // settings.
                    request.Credentials = new NetworkCredential(cripto.DecryptString(ConfigurationManager.AppSettings["usuarioFtp"].ToString()),
                                                                cripto.DecryptString(ConfigurationManager.AppSettings["senhaFtp"].ToString()));

                    FtpWebResponse response = (FtpWebResponse)request.GetResponse();

                    MemoryStream responseStream = new MemoryStream();
                    response.GetResponseStream().CopyTo(responseStream);
                    // The response is closed only after its stream has been fully copied, so the
                    // returned MemoryStream no longer depends on the FTP connection.
                    response.Close();
                    responseStream.Position = 0;
                    return responseStream;
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }
            else
            {
                MessageBox.Show("Sem Conexão com a Internet");
            }

            return null;
        }

        /// <summary>
        /// Keeps a single date in parametros: inserts it when the table is empty, otherwise updates
        /// ult_atualiz_xml on every existing row. The value is DateTime.Today, so the time part is
        /// always midnight.
        /// </summary>
        public void gravaDataAtualiz()
        {
            string sSQL;
            DataSet ds = new DataSet();
            SQLiteDataAdapter adapter = new SQLiteDataAdapter("SELECT ult_atualiz_xml FROM parametros", this.conSqllite);
            adapter.Fill(ds);
            DataTable parametros = ds.Tables[0];

            if (parametros.Rows.Count == 0)
            {
                sSQL = "insert into parametros ( ult_atualiz_xml ) values( @ult_atualiz_xml )";
            }
            else
            {
                sSQL = "update parametros set ult_atualiz_xml = @ult_atualiz_xml ";
            }

            SQLiteCommand cmd = new SQLiteCommand(sSQL, this.conSqllite);

            cmd.Parameters.AddWithValue("@ult_atualiz_xml", DateTime.Today);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Returns true when parametros is empty or when any stored ult_atualiz_xml date falls
        /// before today. Example: stored yesterday gives true, stored today gives false. A
        /// SQLiteException is shown and the result stays false.
        /// </summary>
        public bool necessitaAtualizar()
        {
            bool bNecessita = false;

            try
            {
                DataSet ds = new DataSet();
                SQLiteDataAdapter adapter = new SQLiteDataAdapter("SELECT ult_atualiz_xml FROM parametros", this.conSqllite);
                adapter.Fill(ds);
                DataTable parametros = ds.Tables[0];


                if (parametros.Rows.Count == 0)
                {
                    bNecessita = true;
                }
                else
                {
                    foreach (DataRow dr in parametros.Rows)
                    {
                        if (Convert.ToDateTime(dr["ult_atualiz_xml"]) < DateTime.Today)
                        {
                            bNecessita = true;
                        }
                    }
                }

            }
            catch (SQLiteException er)
            {
                MessageBox.Show("Erro de acesso aos dados " + er.Message, "Erro");
            }

            return bNecessita;
        }

        /// <summary>
        /// Runs the five downloads in a fixed order and returns true only if all finish. Each
        /// download commits its own transaction, so a failure in, say, the price download leaves
        /// the item, payment and customer tables already replaced while the result is false.
        /// atualizaEmitente needs a usuario row for its file name.
        /// </summary>
        public bool atualizaTabelas(ProgressBar pb, Label lblStatus)
        {
            bool bReturn = false;
            if (this.conexaoInternet.IsConnected())
            {
                try
                {
                    // The status label and progress bar passed in are reused by every step; each
                    // step resets the bar's range to its own row count.
                    this.atualizaItem(pb, lblStatus);
                    this.atualizaCondPagto(pb, lblStatus);
                    this.atualizaEmitente(pb, lblStatus);
                    this.atualizaPrecoItem(pb, lblStatus);
                    this.atualizaTbPreco(pb, lblStatus);
                    bReturn = true;
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }
            else
            {
                MessageBox.Show("Dados não atualizados pois Você não esta conectado a internet");
            }
            return bReturn;
        }

        /// <summary>
        /// Pattern shared by all atualiza methods: begin a transaction, download the XML, size the
        /// progress bar to the row count, delete every row of the local table, insert each XML row,
        /// commit. Any exception rolls back, so the delete is undone and the previous data remains,
        /// then it is rethrown to atualizaTabelas.
        /// </summary>
        public void atualizaItem(ProgressBar pb, Label lblStatus)
        {
            SQLiteTransaction dbTrans = this.conSqllite.BeginTransaction();
            try
            {
                lblStatus.Text = "Baixando Itens...";
                lblStatus.Refresh();

                DataSet ds = new DataSet();
                // The file URL is the decrypted urlFtp setting with the fixed file name appended.
                ds.ReadXml(this.arquivoFtp(cripto.DecryptString(ConfigurationManager.AppSettings["urlFtp"].ToString()) + "item.xml"));
                pb.Maximum = ds.Tables[0].Rows.Count;
                pb.Minimum = 0;
                pb.Step = 1;

                lblStatus.Text = "Inserindo Itens...";
                lblStatus.Refresh();

                // Limpando Tabela Item
                SQLiteCommand cmdDel = new SQLiteCommand("delete from item", this.conSqllite);
                // Runs inside the transaction, so the table is emptied only if the whole set of
                // inserts later commits.
                cmdDel.ExecuteNonQuery();

                // Inserindo linhas da xml na tabela item
                string sSQl = "";
                SQLiteCommand sqlite_cmd = new SQLiteCommand(this.conSqllite);
                // One command object is reused for every row; Parameters.Clear keeps parameters
                // from piling up across iterations.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    sSQl = "insert into item ( it_codigo, desc_item, un, ipi ) values( @it_codigo, @desc_item, @un, @ipi )";
                    sqlite_cmd.CommandText = sSQl;

                    sqlite_cmd.Parameters.Clear();
                    sqlite_cmd.Parameters.AddWithValue("@it_codigo", dr["it_codigo"].ToString());
                    sqlite_cmd.Parameters.AddWithValue("@desc_item", dr["desc_item"].ToString());
                    sqlite_cmd.Parameters.AddWithValue("@un", dr["un"].ToString());
                    // ipi goes in as the raw value read from the XML, while the other tables
                    // convert their numeric fields first.
                    sqlite_cmd.Parameters.AddWithValue("@ipi", dr["ipi"]);
                    sqlite_cmd.ExecuteNonQuery();

                    pb.PerformStep();
                }

                dbTrans.Commit();
            }
            catch (Exception ex)
            {
                dbTrans.Rollback();
                // Rethrowing after the rollback is what makes atualizaTabelas stop the remaining
                // downloads and report failure.
                throw ex;
            }
        }

        /// <summary>
        /// Same replace-in-transaction pattern for cond_pagto; a cod_cond_pag that is not an
        /// integer makes Convert.ToInt64 throw and rolls the table back.
        /// </summary>
        public void atualizaCondPagto(ProgressBar pb, Label lblStatus)
        {
            SQLiteTransaction dbTrans = this.conSqllite.BeginTransaction();
            try
            {
                lblStatus.Text = "Baixando Condições de Pagamento...";
                lblStatus.Refresh();

                DataSet ds = new DataSet();
                ds.ReadXml(this.arquivoFtp(cripto.DecryptString(ConfigurationManager.AppSettings["urlFtp"].ToString()) + "cond_pagto.xml"));

                pb.Step = 0;
                pb.Maximum = ds.Tables[0].Rows.Count;
                pb.Minimum = 0;
                pb.Step = 1;

                lblStatus.Text = "Inserindo Condições de Pagamento...";
                lblStatus.Refresh();

                // Limpando Tabela 
                SQLiteCommand cmdDel = new SQLiteCommand("delete from cond_pagto", this.conSqllite);
                cmdDel.ExecuteNonQuery();

                // Inserindo linhas da xml na tabela
                string sSQl = "";
                SQLiteCommand sqlite_cmd = new SQLiteCommand(this.conSqllite);
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // No column list: the two values must follow the cond_pagto column order.
                    sSQl = "insert into cond_pagto values( @cod_cond_pag, @descricao )";

                    sqlite_cmd.CommandText = sSQl;
                    sqlite_cmd.Parameters.Clear();
                    sqlite_cmd.Parameters.AddWithValue("@cod_cond_pag", Convert.ToInt64(dr["cod_cond_pag"].ToString()));
                    sqlite_cmd.Parameters.AddWithValue("@descricao", dr["descricao"].ToString());
                    sqlite_cmd.ExecuteNonQuery();

                    pb.PerformStep();
                }

                dbTrans.Commit();
            }
            catch (Exception ex)
            {
                dbTrans.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Same replace-in-transaction pattern for tb_preco, with the four values placed by column
        /// order.
        /// </summary>
        public void atualizaTbPreco(ProgressBar pb, Label lblStatus)
        {
            SQLiteTransaction dbTrans = this.conSqllite.BeginTransaction();
            try
            {
                lblStatus.Text = "Baixando Tabelas de Preçoes...";
                lblStatus.Refresh();

                DataSet ds = new DataSet();
                ds.ReadXml(this.arquivoFtp(cripto.DecryptString(ConfigurationManager.AppSettings["urlFtp"].ToString()) + "tb_preco.xml"));

                pb.Step = 0;
                pb.Maximum = ds.Tables[0].Rows.Count;
                pb.Minimum = 0;
                pb.Step = 1;

                lblStatus.Text = "Inserindo Tabelas de Preços...";
                lblStatus.Refresh();

                // Limpando Tabela 
                SQLiteCommand cmdDel = new SQLiteCommand("delete from tb_preco", this.conSqllite);
                cmdDel.ExecuteNonQuery();

                // Inserindo linhas da xml na tabela
                SQLiteCommand sqlite_cmd = new SQLiteCommand(this.conSqllite);
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    sqlite_cmd.CommandText = "insert into tb_preco values( @nr_tabpre, @descricao, @usa_desconto, @desconto_maximo )";

                    sqlite_cmd.Parameters.Clear();
                    sqlite_cmd.Parameters.AddWithValue("@nr_tabpre", dr["nr_tabpre"].ToString());
                    sqlite_cmd.Parameters.AddWithValue("@descricao", dr["descricao"].ToString());
                    sqlite_cmd.Parameters.AddWithValue("@usa_desconto", dr["usa_desconto"].ToString());
                    // Decimal commas become dots and the value is parsed with the invariant
                    // culture, so "12,5" becomes 12.5 on any machine. A value with a thousands
                    // dot, such as "1.234,5", turns into "1.234.5" and throws, rolling the table
                    // back.
                    sqlite_cmd.Parameters.AddWithValue("@desconto_maximo", Convert.ToDouble(dr["desconto_maximo"].ToString().Replace(",", "."), CultureInfo.InvariantCulture));
                    sqlite_cmd.ExecuteNonQuery();

                    pb.PerformStep();
                }

                dbTrans.Commit();
            }
            catch (Exception ex)
            {
                dbTrans.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Same pattern for preco_item; dt_inival is stored exactly as the text received, while
        /// quant_min and preco_venda become doubles with the same comma-to-dot conversion.
        /// </summary>
        public void atualizaPrecoItem(ProgressBar pb, Label lblStatus)
        {
            SQLiteTransaction dbTrans = this.conSqllite.BeginTransaction();
            try
            {
                lblStatus.Text = "Baixando Preços dos Itens...";
                lblStatus.Refresh();

                DataSet ds = new DataSet();
                ds.ReadXml(this.arquivoFtp(cripto.DecryptString(ConfigurationManager.AppSettings["urlFtp"].ToString()) + "preco_item.xml"));

                pb.Step = 0;
                pb.Maximum = ds.Tables[0].Rows.Count;
                pb.Minimum = 0;
                pb.Step = 1;

                lblStatus.Text = "Inserindo Preços dos Itens...";
                lblStatus.Refresh();

                // Limpando Tabela 
                SQLiteCommand cmdDel = new SQLiteCommand("delete from preco_item", this.conSqllite);
                cmdDel.ExecuteNonQuery();

                // Inserindo linhas da xml na tabela
                SQLiteCommand sqlite_cmd = new SQLiteCommand(this.conSqllite);
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    sqlite_cmd.CommandText = "insert into preco_item values( @nr_tabpre, @it_codigo, @cod_refer, @cod_unid_med, @dt_inival, @quant_min, @preco_venda )";

                    sqlite_cmd.Parameters.Clear();
                    sqlite_cmd.Parameters.AddWithValue("@nr_tabpre", dr["nr_tabpre"].ToString());
                    sqlite_cmd.Parameters.AddWithValue("@it_codigo", dr["it_codigo"].ToString());
                    sqlite_cmd.Parameters.AddWithValue("@cod_refer", dr["cod_refer"].ToString());
                    sqlite_cmd.Parameters.AddWithValue("@cod_unid_med", dr["cod_unid_med"].ToString());
                    sqlite_cmd.Parameters.AddWithValue("@dt_inival", dr["dt_inival"].ToString());
                    // quant_min stored here is what calculaMultiplo later rounds imported
                    // quantities up to.
                    sqlite_cmd.Parameters.AddWithValue("@quant_min", Convert.ToDouble(dr["quant_min"].ToString().Replace(",", "."), CultureInfo.InvariantCulture));
                    sqlite_cmd.Parameters.AddWithValue("@preco_venda", Convert.ToDouble(dr["preco_venda"].ToString().Replace(",", "."), CultureInfo.InvariantCulture));
                    sqlite_cmd.ExecuteNonQuery();

                    pb.PerformStep();
                }

                dbTrans.Commit();
            }
            catch (Exception ex)
            {
                dbTrans.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Same pattern for emitente, but the file is specific to the representative: with code 123
        /// the name is "123emitente.xml", and with no local user the code is 0, giving
        /// "0emitente.xml".
        /// </summary>
        public void atualizaEmitente(ProgressBar pb, Label lblStatus)
        {
            SQLiteTransaction dbTrans = this.conSqllite.BeginTransaction();
            try
            {
                // Read inside the open transaction on the same connection; it only selects from
                // usuario.
                int iCodRepres = buscaRepresentateLocal();

                lblStatus.Text = "Baixando Clientes...";
                lblStatus.Refresh();

                DataSet ds = new DataSet();
                ds.ReadXml(this.arquivoFtp(cripto.DecryptString(ConfigurationManager.AppSettings["urlFtp"].ToString()) + iCodRepres + "emitente.xml"));

                pb.Step = 0;
                pb.Maximum = ds.Tables[0].Rows.Count;
                pb.Minimum = 0;
                pb.Step = 1;

                lblStatus.Text = "Inserindo Clientes...";
                lblStatus.Refresh();

                SQLiteCommand cmdDel = new SQLiteCommand("delete from emitente", this.conSqllite);
                cmdDel.ExecuteNonQuery();

                SQLiteCommand sqlite_cmd = new SQLiteCommand(this.conSqllite);
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    sqlite_cmd.CommandText = "insert into emitente values( @cod_emitente, @nome_emit, @cod_cond_pag, @nr_tabpre, @perc_desco1, @cnpj, @cod_suframa )";

                    sqlite_cmd.Parameters.Clear();
                    sqlite_cmd.Parameters.AddWithValue("@cod_emitente", Convert.ToInt64(dr["cod_emitente"].ToString()));
                    sqlite_cmd.Parameters.AddWithValue("@nome_emit", dr["nome_emit"].ToString());
                    sqlite_cmd.Parameters.AddWithValue("@cod_cond_pag", Convert.ToInt64(dr["cod_cond_pag"].ToString()));
                    sqlite_cmd.Parameters.AddWithValue("@nr_tabpre", dr["nr_tabpre"].ToString());
                    // perc_desco1 is stored as a double; buscaDesconto later reads it back through
                    // its string form.
                    sqlite_cmd.Parameters.AddWithValue("@perc_desco1", Convert.ToDouble(dr["perc_desco1"].ToString().Replace(",", "."), CultureInfo.InvariantCulture));
                    sqlite_cmd.Parameters.AddWithValue("@cnpj", dr["cnpj"].ToString());
                    sqlite_cmd.Parameters.AddWithValue("@cod_suframa", dr["cod_suframa"].ToString());
                    sqlite_cmd.ExecuteNonQuery();

                    pb.PerformStep();
                }

                dbTrans.Commit();
            }
            catch (Exception ex)
            {
                dbTrans.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Returns cod_repres of the last usuario row read, or 0 when the table is empty or a
        /// SQLiteException occurs. A null cod_repres makes Convert.ToInt32 throw, and that
        /// exception is not caught here.
        /// </summary>
        public int buscaRepresentateLocal()
        {
            int iRepres = 0;
            try
            {
                DataSet ds = new DataSet();
                SQLiteDataAdapter adapter = new SQLiteDataAdapter("SELECT cod_repres FROM usuario", this.conSqllite);
                adapter.Fill(ds);
                DataTable usuarios = ds.Tables[0];

                foreach (DataRow dr in usuarios.Rows)
                {
                    iRepres = Convert.ToInt32(dr["cod_repres"]);
                }

            }
            catch (SQLiteException er)
            {
                MessageBox.Show("Erro de acesso aos dados " + er.Message, "Erro");
            }
            return iRepres;
        }

        /// <summary>
        /// Takes the version from the assembly that holds Program, so it reflects the executable's
        /// assembly version.
        /// </summary>
        public static System.Version GetVersion()
        {
            return typeof(Program).Assembly.GetName().Version;
        }

        public string GetVersionString()
        {
            Version ver = GetVersion();
            string sRetorno = ver.Major + "." + ver.Minor + "." + ver.Build + "." + ver.Revision;
            return sRetorno;
        }

        /// <summary>
        /// Marks every order with situacao 1 as situacao 2 with today's data_envio. The ids come
        /// from a reader that stays open while the updates run on the same connection, and each id
        /// is concatenated into the update text.
        /// </summary>
        public void pedidoEnviados()
        {
            string sSQLTest = "select id from ped_venda where situacao = 1";
            SQLiteCommand SQLTest = new SQLiteCommand(sSQLTest, conSqllite);
            SQLiteDataReader ped = SQLTest.ExecuteReader();
            SQLiteTransaction dbTrans = this.conSqllite.BeginTransaction(); // Iniciando transação

            SQLiteCommand sqlite_cmd = new SQLiteCommand(sSQLTest, conSqllite);
            while (ped.Read())
            {
                sqlite_cmd.CommandText = "update ped_venda set situacao = 2, data_envio = @data where ped_venda.id = " + ped["id"].ToString();
                sqlite_cmd.Parameters.AddWithValue("@data", DateTime.Today);
                sqlite_cmd.ExecuteNonQuery();
            }

            ped.Close();
            dbTrans.Commit(); // Finalizando transação
        }

        /// <summary>
        /// Lets the user pick orders in frmSelecaoPedidos, then for each one writes an XML file,
        /// uploads it over FTP and, on success, marks it situacao 2 with today's date. The first
        /// failed upload stops the loop; updates already made stay, since no transaction spans the
        /// loop. The success message appears only when no upload failed and no exception occurred.
        /// </summary>
        public void enviaPedidos(Label lblStatus, string sTipoConexao)
        {
            if (conexaoInternet.IsConnected())
            {
                string sSQL = "";
                string sNomeFile = "";
                Boolean bErroArq = false;

                frmSelecaoPedidos selPedidos = new frmSelecaoPedidos();
                selPedidos.ShowDialog();
                if (selPedidos.envioOk())
                {
                    TipoConexao conexao = new TipoConexao();

                    ArrayList arrPed = selPedidos.retornaPedidos();

                    try
                    {
                        for (int i = 0; i < arrPed.Count; i++)
                        {
                            lblStatus.Text = "Enviando Pedido " + arrPed[i].ToString();
                            lblStatus.Refresh();
                            int iCodRepres = this.buscaRepresentateLocal();
                            // Example: representative 123 and order 45 give "123pedido45.xml",
                            // used both as the local file name and as the FTP target name.
                            sNomeFile = iCodRepres.ToString() + "pedido" + arrPed[i].ToString() + ".xml";
                            // The left join yields one row per item, or a single row with empty
                            // item fields for an order without items; the representative code is
                            // injected as a literal column so it appears in every XML row.
                            sSQL = "SELECT ped_venda.id, " +
                            this.buscaRepresentateLocal().ToString() + " as cod_repres, ped_venda.cod_emitente, ped_venda.nr_tabpre, ped_venda.nr_pedrep, " +
                             " ped_venda.obs, ped_item.it_codigo, ped_item.qtd " +
                             " FROM ped_venda " +
                             " left join ped_item on ped_venda.id = ped_item.id_ped_venda WHERE ped_venda.id = " + arrPed[i].ToString();

                            // datasetXmlFile returns an empty path when the query finds no rows;
                            // UploadFile then shows its "already sent" message and returns false,
                            // which counts as a failure here and ends the loop.
                            if (UploadFile(this.datasetXmlFile(sSQL, "ped_venda", sNomeFile), conexao.urlFtp(sTipoConexao) + sNomeFile, cripto.DecryptString(ConfigurationManager.AppSettings["usuarioFtp"].ToString()), cripto.DecryptString(ConfigurationManager.AppSettings["senhaFtp"].ToString())))
                            {
                                SQLiteCommand sqlite_cmd = new SQLiteCommand(conSqllite);
                                sqlite_cmd.CommandText = "update ped_venda set situacao = 2, data_envio = @data where ped_venda.id = " + arrPed[i].ToString();
                                sqlite_cmd.Parameters.AddWithValue("@data", DateTime.Today);
                                sqlite_cmd.ExecuteNonQuery();
                            }
                            else
                            {
                                bErroArq = true;
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show(ex.Message);
                        bErroArq = true;
                    }

                    if (bErroArq == false)
                    {
                        System.Windows.Forms.MessageBox.Show("Pedidos Enviados com sucesso");
                    }
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Sem conexão com a internet");
            }
        }

        /// <summary>
        /// Writes the query result to an XML file in the current directory as a root element named
        /// sNode with one sNode+"Row" child per row and one child element per column, and returns
        /// its full path. With no rows no file is created and the empty string is returned. Column
        /// names become element names, so query aliases must be valid XML names; database nulls are
        /// written as empty elements.
        /// </summary>
        public string datasetXmlFile(string sSQL, string sNode, string nomeArq)
        {
            string sReturn = "";
            SQLiteCommand SQLGeraXml = new SQLiteCommand(sSQL, conSqllite);
            SQLiteDataReader ReaderXml = SQLGeraXml.ExecuteReader();

            try
            {
                if (ReaderXml.HasRows)
                {
                    sReturn = Directory.GetCurrentDirectory() + "\\" + nomeArq;
                    XmlWriterSettings settings = new XmlWriterSettings();
                    settings.NewLineOnAttributes = true;
                    settings.Indent = true;
                    XmlWriter writer = XmlWriter.Create(sReturn, settings);
                    // The true argument marks the document standalone in its declaration.
                    writer.WriteStartDocument(true);
                    writer.WriteStartElement(sNode);
                    while (ReaderXml.Read())
                    {
                        writer.WriteStartElement(sNode + "Row");
                        for (int i = 0; i < ReaderXml.FieldCount; i++)
                        {
                            writer.WriteElementString(ReaderXml.GetName(i), ReaderXml[i].ToString());
                        }
                        writer.WriteEndElement(); //Encerra no de sub registro
                    }
                    writer.WriteEndElement(); //Encerra no principal
                    writer.WriteEndDocument();
                    writer.Flush();
                    writer.Close();
                }
            }
            finally
            {
                // The reader is closed even if writing fails, so the connection is free for the
                // next command.
                ReaderXml.Close();
            }

            return sReturn;
        }

        /// <summary>
        /// Uploads a local text file over FTP and deletes it only after the server has answered,
        /// returning true only in that case. Offline it returns false with no message; an empty
        /// path shows the "already sent" message; any error is shown and gives false, leaving the
        /// local file in place.
        /// </summary>
        public bool UploadFile(string localFile, string ftpFile, string ftpUser, string ftpPass)
        {
            bool bReturn = false;
            if (this.conexaoInternet.IsConnected() == true)
            {

                if (localFile != "")
                {
                    try
                    {
                        // Create a FTP Request Object
                        FtpWebRequest Request = (FtpWebRequest)WebRequest.Create(ftpFile);
                        Request.Method = WebRequestMethods.Ftp.UploadFile;
                        // Enter FTP Server credentials
                        Request.Credentials = new NetworkCredential(ftpUser, ftpPass);
                        // Read the contents of the file
                        StreamReader sourceStream = new StreamReader(localFile);
                        // The file is read as text and re-encoded as UTF-8; the reader consumes
                        // any byte order mark, and GetBytes adds none, so the uploaded bytes carry
                        // no mark.
                        byte[] fileContents = Encoding.UTF8.GetBytes(sourceStream.ReadToEnd());
                        sourceStream.Close();
                        // ContentLength must equal the number of bytes written to the request
                        // stream.
                        Request.ContentLength = fileContents.Length;
                        // Upload file
                        Stream requestStream = Request.GetRequestStream();
                        requestStream.Write(fileContents, 0, fileContents.Length);
                        requestStream.Close();
                        FtpWebResponse response = (FtpWebResponse)Request.GetResponse();
                        response.Close();
                        File.Delete(localFile);
                        bReturn = true;
                    }
                    catch (System.Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show(ex.Message);
                    }
                }
                else
                {
                    MessageBox.Show("Todos pedidos ja foram enviados");
                }
            }
            return bReturn;
        }

        /// <summary>
        /// Imports orders from the first worksheet of a chosen Excel file whose columns are CNPJ,
        /// order number, price table, item and quantity, starting at row 2. Every row is validated
        /// against the local tables and each problem is written to logErroExcel.xml. Only if no row
        /// had an error are the staged rows written to ped_venda and ped_item in one transaction;
        /// otherwise frmGridErros is shown. Any exception rolls back a started transaction, quits
        /// Excel and shows the message.
        /// </summary>
        public void importaPedidosExcel(ProgressBar pb, Label lblStatus)
        {
            OpenFileDialog openDialog = new OpenFileDialog();
            openDialog.Filter = "*.xlsx;*.xls|*.xlsx;*.xls";
            openDialog.Title = "Selecione o Arquivo";

            if (openDialog.ShowDialog() == DialogResult.OK)
            {
                Excel.Application excel = new Excel.Application();
                SQLiteTransaction dbTrans = null;
                try
                {
                    Excel.Workbook wb = excel.Workbooks.Open(openDialog.FileName, 0, true, 5, "", "", true, Excel.XlPlatform.xlWindows, "\t", false, false, 0, true, 1, 0);
                    Excel.Worksheet sheet = (Excel.Worksheet)wb.Worksheets[1];
                    Excel.Range excelRange = sheet.UsedRange;

                    int rows = excelRange.Rows.Count;
                    int CodEmitente = 0;
                    long iPedido = 0;

                    string nr_pedido = "";
                    string cnpj = "";
                    string sTabPrec = "";

                    decimal dClientePerc = 0;
                    decimal dQtd = 0;
                    string sItem = "";
                    // The error log sits in the current directory and is deleted first, so it only
                    // ever holds the errors of this run.
                    string nomeArq = Directory.GetCurrentDirectory() + "\\logErroExcel.xml";
                    decimal dIpi = 0;
                    decimal dPreco = 0;
                    bool bErros = false;
                    string sSQL = "";

                    SQLiteCommand SQLTest = new SQLiteCommand(sSQL, this.conSqllite);
                    // A second command is kept for the item-in-order lookup during the insert
                    // phase, separate from the one used for the order lookup.
                    SQLiteCommand SQLPedTest = new SQLiteCommand(sSQL, this.conSqllite);
                    SQLiteDataReader implanta = null;
                    SQLiteDataReader ped;

                    lblStatus.Text = "Lendo a Planilha Excel...";

                    pb.Maximum = rows;
                    pb.Minimum = 0;
                    pb.Step = 1;

                    //Codigo para deletar o arquivo com erros localizado no diretorio da importação
                    if (File.Exists(nomeArq))
                    {
                        File.Delete(nomeArq);
                    }

                    //Codigo para criar a tabela para importação do excel;
                    DataTable implantar_ped = new DataTable("implantar_ped");

                    DataColumn idCodEmitente = new DataColumn("cod_emitente", typeof(int));
                    DataColumn idNrPedido = new DataColumn("nr_pedrep", typeof(string));
                    DataColumn idTabPrec = new DataColumn("nr_tabpre", typeof(string));
                    DataColumn idPercDesconto = new DataColumn("perc_desco1", typeof(string));
                    DataColumn idItem = new DataColumn("it_codigo", typeof(string));
                    DataColumn idQtd = new DataColumn("qtd", typeof(decimal));
                    DataColumn idPreco = new DataColumn("preco", typeof(decimal));
                    DataColumn idIpi = new DataColumn("ipi", typeof(decimal));
                    implantar_ped.Columns.Add(idCodEmitente);
                    implantar_ped.Columns.Add(idNrPedido);
                    implantar_ped.Columns.Add(idTabPrec);
                    implantar_ped.Columns.Add(idPercDesconto);
                    implantar_ped.Columns.Add(idItem);
                    implantar_ped.Columns.Add(idQtd);
                    implantar_ped.Columns.Add(idPreco);
                    implantar_ped.Columns.Add(idIpi);

                    XmlWriterSettings settings = new XmlWriterSettings();
                    settings.NewLineOnAttributes = true;
                    settings.Indent = true;

                    int iRow = 0;
                    XmlWriter writer = XmlWriter.Create(nomeArq, settings);
                    writer.WriteStartDocument(true);
                    writer.WriteStartElement("Erros");

                    // Row 1 is the header written by abreModeloImportacao. rows comes from
                    // UsedRange, so trailing formatted but empty rows are still counted until the
                    // first blank CNPJ ends the loop.
                    for (iRow = 2; iRow <= rows; iRow++)
                    {
                        pb.PerformStep();

                        cnpj = this.GetCellValue(sheet, iRow, 1);

                        //Verifica se alguma linha esta em branco;
                        if (cnpj == "")
                        {
                            // The first row with a blank CNPJ ends the read; any rows after it are
                            // ignored.
                            break;
                        }

                        nr_pedido = this.GetCellValue(sheet, iRow, 2);
                        sTabPrec = this.GetCellValue(sheet, iRow, 3).ToUpper();

                        sItem = this.GetCellValue(sheet, iRow, 4).ToUpper();
                        // The quantity is parsed in the current culture, and a blank or
                        // non-numeric cell throws and aborts the whole import. It is rounded up to
                        // the table's minimum multiple before validation; an unknown item or table
                        // pair leaves it unchanged.
                        dQtd = this.calculaMultiplo(sItem, sTabPrec, decimal.Parse(this.GetCellValue(sheet, iRow, 5)));

                        //Verifica se o cnpj existe na tabela emitente;
                        SQLTest.CommandText = "select cod_emitente from emitente where emitente.cnpj = @cnpj";
                        SQLTest.Parameters.Clear();
                        SQLTest.Parameters.AddWithValue("@cnpj", cnpj.Trim());
                        implanta = SQLTest.ExecuteReader();

                        if (!implanta.HasRows)
                        {
                            writer.WriteStartElement("Registro");
                            writer.WriteElementString("Linha", iRow.ToString());
                            writer.WriteElementString("Descricao", "Cnpj invalido " + cnpj);
                            writer.WriteEndElement();

                            bErros = true;
                        }
                        else
                        {
                            implanta.Read();
                            // When the CNPJ is not found, CodEmitente keeps the previous row's
                            // value (0 on the first row), and the duplicate-order check below uses
                            // that value.
                            CodEmitente = int.Parse(implanta["cod_emitente"].ToString());
                        }

                        implanta.Close();

                        //Verifica se nr pedido tem informação;
                        if (nr_pedido == "")
                        {
                            writer.WriteStartElement("Registro");
                            writer.WriteElementString("Linha", iRow.ToString());
                            writer.WriteElementString("Descricao", "Nr do Pedido do Representante Inválido. " + nr_pedido);
                            writer.WriteEndElement();

                            bErros = true;
                        }

                        // An empty table code is logged here and again by the tb_preco lookup,
                        // giving two entries for the same row.
                        if (sTabPrec == "")
                        {
                            writer.WriteStartElement("Registro");
                            writer.WriteElementString("Linha", iRow.ToString());
                            writer.WriteElementString("Descricao", "Tabela de Preço Inválida. " + sTabPrec);
                            writer.WriteEndElement();

                            bErros = true;
                        }

                        // Verifica se a tabela de preço existe.
                        SQLTest.CommandText = "select nr_tabpre from tb_preco where tb_preco.nr_tabpre = @nr_tabpre";
                        SQLTest.Parameters.Clear();
                        SQLTest.Parameters.AddWithValue("@nr_tabpre", sTabPrec);
                        implanta = SQLTest.ExecuteReader();

                        if (!implanta.HasRows)
                        {
                            writer.WriteStartElement("Registro");
                            writer.WriteElementString("Linha", iRow.ToString());
                            writer.WriteElementString("Descricao", "Tabela de Preço Inválida. " + sTabPrec + "");
                            writer.WriteEndElement();

                            bErros = true;
                        }
                        implanta.Close();

                        // verifica se ja existe um pedido implantado;
                        SQLTest.CommandText = "select id from ped_venda where ped_venda.cod_emitente = " + CodEmitente.ToString() +
                                               "  and ped_venda.nr_pedrep    = @nr_pedrep";
                        SQLTest.Parameters.Clear();
                        SQLTest.Parameters.AddWithValue("@nr_pedrep", nr_pedido);
                        implanta = SQLTest.ExecuteReader();

                        if (implanta.HasRows)
                        {
                            writer.WriteStartElement("Registro");
                            writer.WriteElementString("Linha", iRow.ToString());
                            writer.WriteElementString("Descricao", "Pedido Rep: " + nr_pedido + " para o cliente: " + CodEmitente.ToString() + " ja implantado");
                            writer.WriteEndElement();

                            bErros = true;
                        }
                        implanta.Close();

                        // Verifica se o item existe.
                        SQLTest.CommandText = "select it_codigo from item where item.it_codigo = @it_codigo";
                        SQLTest.Parameters.Clear();
                        SQLTest.Parameters.AddWithValue("@it_codigo", sItem);
                        implanta = SQLTest.ExecuteReader();

                        if (!implanta.HasRows)
                        {
                            writer.WriteStartElement("Registro");
                            writer.WriteElementString("Linha", iRow.ToString());
                            writer.WriteElementString("Descricao", "Item: " + sItem + " inválido");
                            writer.WriteEndElement();

                            bErros = true;
                        }
                        implanta.Close();

                        //Verifica se o item pertence a tabela de preço.
                        SQLTest.CommandText = "select it_codigo from preco_item where preco_item.nr_tabpre = @nr_tabpre" +
                                              "  and preco_item.it_codigo = @it_codigo";
                        SQLTest.Parameters.Clear();
                        SQLTest.Parameters.AddWithValue("@nr_tabpre", sTabPrec);
                        SQLTest.Parameters.AddWithValue("@it_codigo", sItem);
                        implanta = SQLTest.ExecuteReader();

                        if (!implanta.HasRows)
                        {
                            writer.WriteStartElement("Registro");
                            writer.WriteElementString("Linha", iRow.ToString());
                            writer.WriteElementString("Descricao", "Item: " + sItem + " não pertence a tabela: " + sTabPrec);
                            writer.WriteEndElement();

                            bErros = true;
                        }
                        implanta.Close();

                        // Zero or negative quantities, after rounding to the multiple, are
                        // rejected.
                        if (dQtd <= 0)
                        {
                            writer.WriteStartElement("Registro");
                            writer.WriteElementString("Linha", iRow.ToString());
                            writer.WriteElementString("Descricao", "Quandidade inválida");
                            writer.WriteEndElement();

                            bErros = true;
                        }

                        //Se não tem erro insere na tabela que server para inserir na tabela do banco.
                        if (!bErros)
                        {
                            dClientePerc = this.buscaDesconto(CodEmitente);
                            // Example: preco_venda 100, ipi 10 and discount 5 give 100 + 10 = 110,
                            // minus 5% = 104.50, rounded to 2 decimals.
                            dPreco = decimal.Round(this.buscaPrecoItem(sTabPrec.ToUpper(), sItem.ToUpper(), dClientePerc), 2);
                            dIpi = Convert.ToDecimal(this.buscaIpiItem(sItem.ToUpper()));

                            implantar_ped.Rows.Add(CodEmitente, nr_pedido, sTabPrec, dClientePerc, sItem, dQtd, dPreco, dIpi);
                        }

                    }


                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                    writer.Flush();
                    writer.Close();

                    // Tops the bar up after an early stop. Example: rows 10 with a blank CNPJ at
                    // row 6 means five steps for rows 2 to 6 plus an increment of 5, reaching 10;
                    // a full run ends with iRow 11 and increments by 0.
                    pb.Increment(rows - iRow + 1);

                    //Finaliza processo do excel na memoria
                    excel.Quit();
                    excel = null;

                    if (!bErros)
                    {
                        //insere
                        dbTrans = this.conSqllite.BeginTransaction(); // Iniciando transação
                        // Rows of the same customer and order number share one header: the first
                        // row inserts ped_venda with situacao 1, empty obs and today's date, and
                        // later rows find that uncommitted header through the same connection
                        // inside the transaction.
                        foreach (DataRow dr in implantar_ped.Rows)
                        {
                            iPedido = 0;

                            //verifica se tem pedido
                            SQLTest.CommandText = "select id from ped_venda where ped_venda.cod_emitente = " + dr["cod_emitente"].ToString() +
                                                   "  and ped_venda.nr_pedrep    = @nr_pedrep";
                            SQLTest.Parameters.Clear();
                            SQLTest.Parameters.AddWithValue("@nr_pedrep", dr["nr_pedrep"].ToString());
                            ped = SQLTest.ExecuteReader();

                            if (!ped.HasRows)
                            {
                                sSQL = "insert into ped_venda ( cod_emitente, nr_pedrep, data, obs, situacao, nr_tabpre, perc_desco1 ) values( " +
                                                                                                               dr["cod_emitente"].ToString() + ", @nr_pedrep, @data, " +
                                                                                                           "'', 1, @nr_tabpre, @perc_desco1 )";
                                SQLiteCommand insPed = new SQLiteCommand(sSQL, this.conSqllite);
                                insPed.Parameters.AddWithValue("@nr_pedrep", dr["nr_pedrep"].ToString());
                                insPed.Parameters.AddWithValue("@data", DateTime.Today);
                                insPed.Parameters.AddWithValue("@nr_tabpre", dr["nr_tabpre"].ToString());
                                insPed.Parameters.AddWithValue("@perc_desco1", decimal.Parse(dr["perc_desco1"].ToString()));
                                insPed.ExecuteNonQuery();
                                insPed.CommandText = "SELECT last_insert_rowid()";
                                insPed.Parameters.Clear();
                                // last_insert_rowid returns the id of the header just inserted on
                                // this connection.
                                iPedido = (long)insPed.ExecuteScalar();
                            }
                            else
                            {
                                ped.Read();
                                iPedido = Convert.ToInt64(ped["id"]);
                            }
                            ped.Close();

                            //verifica se existe o item no pedido
                            SQLPedTest.CommandText = "select it_codigo, id_ped_venda from ped_item where ped_item.id_ped_venda = " + iPedido.ToString() +
                                                     "   and ped_item.it_codigo = @it_codigo";
                            SQLPedTest.Parameters.Clear();
                            SQLPedTest.Parameters.AddWithValue("@it_codigo", dr["it_codigo"].ToString());
                            SQLiteDataReader itPed = SQLPedTest.ExecuteReader();

                            // When the order already holds this item, another ped_venda header
                            // with the same customer and order number is inserted and the item
                            // line is attached to that new header instead. Example: two sheet rows
                            // of the same order with the same item produce two headers.
                            if (itPed.HasRows)
                            {
                                sSQL = "insert into ped_venda ( cod_emitente, nr_pedrep, data, obs, situacao, nr_tabpre, perc_desco1 ) values( " +
                                                                                                               dr["cod_emitente"].ToString() + ", @nr_pedrep, @data, " +
                                                                                                           "'', 1, @nr_tabpre, @perc_desco1 )";
                                SQLiteCommand insPed = new SQLiteCommand(sSQL, this.conSqllite);
                                insPed.Parameters.AddWithValue("@nr_pedrep", dr["nr_pedrep"].ToString());
                                insPed.Parameters.AddWithValue("@data", DateTime.Today);
                                insPed.Parameters.AddWithValue("@nr_tabpre", dr["nr_tabpre"].ToString());
                                insPed.Parameters.AddWithValue("@perc_desco1", decimal.Parse(dr["perc_desco1"].ToString()));
                                insPed.ExecuteNonQuery();
                                insPed.CommandText = "SELECT last_insert_rowid()";
                                insPed.Parameters.Clear();
                                long iPedidoIns = (long)insPed.ExecuteScalar();

                                sSQL = "insert into ped_item ( id_ped_Venda, it_codigo, qtd, preco, ipi ) values (" +
                                                                                                   iPedidoIns.ToString() + ", @it_codigo, " +
                                                                                                   "@qtd, @preco, @ipi )";
                                SQLiteCommand insPedIt = new SQLiteCommand(sSQL, this.conSqllite);
                                insPedIt.Parameters.AddWithValue("@it_codigo", dr["it_codigo"].ToString());
                                insPedIt.Parameters.AddWithValue("@qtd", decimal.Parse(dr["qtd"].ToString()));
                                insPedIt.Parameters.AddWithValue("@preco", decimal.Parse(dr["preco"].ToString()));
                                insPedIt.Parameters.AddWithValue("@ipi", decimal.Parse(dr["ipi"].ToString()));
                                insPedIt.ExecuteNonQuery();

                            }
                            else
                            {

                                sSQL = "insert into ped_item ( id_ped_Venda, it_codigo, qtd, preco, ipi ) values (" +
                                                                                                   iPedido.ToString() + ", @it_codigo, " +
                                                                                                   "@qtd, @preco, @ipi )";

                                SQLiteCommand insPedIt = new SQLiteCommand(sSQL, this.conSqllite);
                                insPedIt.Parameters.AddWithValue("@it_codigo", dr["it_codigo"].ToString());
                                insPedIt.Parameters.AddWithValue("@qtd", decimal.Parse(dr["qtd"].ToString()));
                                insPedIt.Parameters.AddWithValue("@preco", decimal.Parse(dr["preco"].ToString()));
                                insPedIt.Parameters.AddWithValue("@ipi", decimal.Parse(dr["ipi"].ToString()));
                                insPedIt.ExecuteNonQuery();
                            }
                            itPed.Close();
                        }

                        // Commits every header and item inserted by the loop at once; a failure
                        // before this point rolls all of them back in the catch.
                        dbTrans.Commit(); // Finalizando transação

                        MessageBox.Show("Importacao realiada com Sucesso.");
                    }
                    else
                    {
                        //mostra os erros
                        frmGridErros FGE = new frmGridErros();
                        // Shown modally and disposed right after it closes.
                        FGE.ShowDialog();
                        FGE.Dispose();
                    }
                }

                catch (Exception ex)
                {
                    // dbTrans is non-null only after validation passed and the insert phase began,
                    // so earlier failures have nothing to roll back.
                    if (dbTrans != null) dbTrans.Rollback();
                    if (excel != null) excel.Quit();
                    excel = null;
                    System.Windows.Forms.MessageBox.Show(ex.Message);
                }


            }
        }

        /// <summary>
        /// Returns the ipi of the last matching item row formatted with "N" in the current culture,
        /// or an empty string when the item is missing; the caller parses it back with
        /// Convert.ToDecimal in the same culture.
        /// </summary>
        string buscaIpiItem(string sItCodigo)
        {
            string sRetorno = "";
            string qrBuscaIpi = "SELECT item.ipi " +
                                " FROM item WHERE item.it_codigo = @it_codigo";

            SQLiteCommand sqlBuscaIpi = new SQLiteCommand(qrBuscaIpi, conSqllite);
            sqlBuscaIpi.Parameters.AddWithValue("@it_codigo", sItCodigo);
            SQLiteDataReader busca = sqlBuscaIpi.ExecuteReader();

            while (busca.Read())
            {
                sRetorno = string.Format("{0:N}", busca["ipi"]);
            }
            busca.Close();

            return sRetorno;
        }

        /// <summary>
        /// Returns the sale price of the item in the table with IPI added and the customer discount
        /// removed, computed from the last matching row; 0 when none matches. The left join gives a
        /// null ipi for an item missing from item, and decimal.Parse of that empty text throws, so
        /// callers validate the item first.
        /// </summary>
        decimal buscaPrecoItem(string sNrTabPre, string sItCodigo, decimal dDesc)
        {
            decimal dBrutoPreco = 0;
            decimal dPreco = 0;
            decimal dPercDesc = 0;

            string qrBuscaPrecoItem = "SELECT preco_item.preco_venda, item.ipi FROM preco_item left join item on preco_item.it_codigo = item.it_codigo " +
                                      "WHERE preco_item.nr_tabpre = @nr_tabpre" +
                                      "   AND preco_item.it_codigo = @it_codigo ";

            SQLiteCommand sqlBuscaPrecoItem = new SQLiteCommand(qrBuscaPrecoItem, conSqllite);
            sqlBuscaPrecoItem.Parameters.AddWithValue("@nr_tabpre", sNrTabPre);
            sqlBuscaPrecoItem.Parameters.AddWithValue("@it_codigo", sItCodigo);
            SQLiteDataReader busca = sqlBuscaPrecoItem.ExecuteReader();

            while (busca.Read())
            {
                dPercDesc = dDesc;
                dBrutoPreco = decimal.Parse(busca["preco_venda"].ToString());

                if (decimal.Parse(busca["ipi"].ToString()) != 0)
                {
                    // ipi is a percentage added on top of the price: 100 with ipi 10 becomes 110.
                    dBrutoPreco = dBrutoPreco + (dBrutoPreco * (decimal.Parse(busca["ipi"].ToString()) / 100));
                }

                if (dPercDesc == 0)
                {
                    dPreco = dBrutoPreco;
                }
                else
                {
                    // The discount applies to the price including IPI: 110 with 5% off becomes
                    // 104.50.
                    dPreco = dBrutoPreco - (dBrutoPreco * (dPercDesc / 100));
                }
            }
            busca.Close();
            return dPreco;
        }

        /// <summary>
        /// Returns perc_desco1 of the last matching customer, or 0 when none. The stored number is
        /// turned into text and parsed in the same culture.
        /// </summary>
        decimal buscaDesconto(long iCliente)
        {
            decimal dDesc = 0;

            string qryDesconto = "SELECT emitente.perc_desco1 " +
                                 "FROM emitente WHERE emitente.cod_emitente  = " + iCliente.ToString();

            SQLiteCommand sqlDesconto = new SQLiteCommand(qryDesconto, conSqllite);
            SQLiteDataReader busca = sqlDesconto.ExecuteReader();

            while (busca.Read())
            {
                dDesc = Decimal.Parse(busca["perc_desco1"].ToString());
            }

            busca.Close();

            return dDesc;
        }

        /// <summary>
        /// Reads id from each result row, keeping the last non-empty one; returns 0 when nothing is
        /// read.
        /// </summary>
        int ultimoRegistro()
        {
            int iReturn = 0;

            string qrText = "SELECT top 1 id FROM ped_venda order by id desc ";

            SQLiteCommand SQLTest = new SQLiteCommand(qrText, conSqllite);
            SQLiteDataReader implanta = SQLTest.ExecuteReader();

            while (implanta.Read())
            {
                if (implanta["id"].ToString() != "")
                {
                    iReturn = (int)implanta["id"];
                }
            }

            implanta.Close();

            return iReturn;
        }

        /// <summary>
        /// Indexes are 1-based Excel row and column numbers. Returns the cell value as trimmed
        /// text, "" for an empty cell; any error is shown and "" returned, which in the CNPJ column
        /// ends the import loop.
        /// </summary>
        string GetCellValue(Excel.Worksheet worksheet, int rowIndex, int columnIndex)
        {
            string value = "";
            object cellValue = null;
            Excel.Range range = null;
            try
            {
                range = (Excel.Range)worksheet.Cells[rowIndex, columnIndex];
                cellValue = range.Value;

                value = cellValue == null ? "" : cellValue.ToString().Trim();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            return value;
        }

        /// <summary>
        /// Rounds a quantity up to the next multiple of the item's quant_min in the given table,
        /// judged on the integer part only. Example: 7.5 with quant_min 5 has integer part 7,
        /// remainder 2, so it becomes 7 - 2 + 5 = 10. 10.5 has remainder 0 and comes back unchanged
        /// as 10.5. A quant_min of 0 makes the decimal remainder throw DivideByZeroException.
        /// </summary>
        public decimal calculaMultiplo(string sItem, string sTabPre, decimal dQtd)
        {
            decimal dReturn = dQtd;
            decimal dQuantMin;

            Int32 d = (Int32)Math.Truncate(dReturn); //Truncando a primeira parte em inteiro

            string sSQL = "SELECT preco_item.quant_min FROM preco_item WHERE preco_item.nr_tabpre = @nr_tabpre" +
                          "  AND preco_item.it_codigo = @it_codigo";

            SQLiteCommand SQLQuant = new SQLiteCommand(sSQL, conSqllite);
            SQLQuant.Parameters.AddWithValue("@nr_tabpre", sTabPre);
            SQLQuant.Parameters.AddWithValue("@it_codigo", sItem);
            SQLiteDataReader preco = SQLQuant.ExecuteReader();
            while (preco.Read())
            {
                dQuantMin = decimal.Parse(preco["quant_min"].ToString());//define a quantidade minima
                if ((d % dQuantMin) != 0)
                {
                    dReturn = (d - d % dQuantMin) + dQuantMin;
                }
            }
            preco.Close();

            return dReturn;
        }

        /// <summary>
        /// VACUUM rebuilds the SQLite file to reclaim free pages; SQLite rejects it while a
        /// transaction is open on the connection.
        /// </summary>
        public void limpaBase()
        {
            SQLiteCommand SQLTest = new SQLiteCommand("VACUUM", conSqllite);
            SQLTest.ExecuteNonQuery();
        }

        /// <summary>
        /// Opens a visible Excel workbook whose first row holds the five headers in the column
        /// order that importaPedidosExcel reads, each 18 wide, and leaves it open for the user to
        /// fill in and save.
        /// </summary>
        public void abreModeloImportacao()
        {
            Excel.Application excel = null;
            Excel.Workbook workbook = null;
            Excel.Worksheet sheet = null;

            try
            {
                excel = new Excel.Application();
                excel.Visible = true;
                workbook = excel.Workbooks.Add(1);

                sheet = (Excel.Worksheet)workbook.Sheets[1];

                sheet.Cells[1, 1] = "CNPJ";
                sheet.get_Range("A1", "A1").ColumnWidth = 18;

                sheet.Cells[1, 2] = "PEDIDO REPRES";
                sheet.get_Range("B1", "B1").ColumnWidth = 18;

                sheet.Cells[1, 3] = "TABELA PRECO";
                sheet.get_Range("C1", "C1").ColumnWidth = 18;

                sheet.Cells[1, 4] = "ITEM";
                sheet.get_Range("D1", "D1").ColumnWidth = 18;

                sheet.Cells[1, 5] = "QUANTIDADE";
                sheet.get_Range("E1", "E1").ColumnWidth = 18;

            }
            catch (Exception erro)
            {
                MessageBox.Show(erro.Message);
            }
        }

        /// <summary>
        /// Accepts the change when any usuario row has the current password, then sets the new
        /// password on every usuario row, since the update has no WHERE. Returns false, after a
        /// message, when the current password matches nothing; any error is shown and then rethrown
        /// to the caller.
        /// </summary>
        public bool trocaSenha(string sSenhaAtual, string sSenhaNova)
        {
            bool bRetorno = false;

            string sSQLselect = "SELECT count(*) FROM usuario WHERE senha = @senhaAtual";
            try
            {
                SQLiteCommand SQLTest = new SQLiteCommand(sSQLselect, conSqllite);
                SQLTest.Parameters.AddWithValue("@senhaAtual", sSenhaAtual);
                long iReturn;

                iReturn = (long)SQLTest.ExecuteScalar();

                if (iReturn == 0)
                {
                    MessageBox.Show("Senha Atual está incorreta");
                    return bRetorno;
                }

                sSQLselect = "update usuario set senha = @senha ";

                SQLiteCommand sqlite_cmd = new SQLiteCommand(sSQLselect, conSqllite);
                sqlite_cmd.Parameters.AddWithValue("@senha", sSenhaNova);
                sqlite_cmd.ExecuteNonQuery();

                MessageBox.Show("Senha Alterada");

                bRetorno = true;
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message);
                throw;
            }

            return bRetorno;
        }

        /// <summary>
        /// For each local user, asks the web service to email the password, sending cod_repres and
        /// the stored password. Each user gets its own try, so one failed request does not stop the
        /// others, but sErro keeps growing across users and is shown again after each failed one.
        /// </summary>
        public void lembrarSenha(string sTipoConexao)
        {
            if (conexaoInternet.IsConnected())
            {
                string sSQLTest = "select * from usuario";

                string sUrl;
                string sErro = "";

                bool bReturn = false;

                SQLiteCommand SQLTest = new SQLiteCommand(sSQLTest, conSqllite);
                SQLiteDataReader usur = SQLTest.ExecuteReader();
                SQLiteTransaction dbTrans = conSqllite.BeginTransaction();

                while (usur.Read())
                {
                    try
                    {
                        TipoConexao conexao = new TipoConexao();
                        // Only the password is escaped; cod_repres is written into the query
                        // string as its plain text.
                        sUrl = conexao.tipoConexao(sTipoConexao, "web00002?repres=" + usur["cod_repres"].ToString() + "&senha=" + Uri.EscapeDataString(usur["senha"].ToString()));
                        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(sUrl);
                        WebResponse response = request.GetResponse();
                        Stream receiveStream = response.GetResponseStream();

                        //Read the contents

                        DataSet ds = new DataSet();
                        ds.ReadXml(receiveStream);

                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {

                            if (dr.ItemArray[0].ToString() == "Erro WebSpeed do processo messenger (6019)")
                            {
                                if (sErro.IndexOf(dr.ItemArray[0].ToString()) != 0)
                                {
                                    sErro = sErro + dr.ItemArray[0].ToString() + "\n";
                                }

                                bReturn = false;
                            }
                            else
                            {
                                if (dr["desc_erro"].ToString() == "OK")
                                {
                                    bReturn = true;
                                    MessageBox.Show("Senha enviada para seu email: " + dr["email"].ToString());
                                }
                                else
                                {
                                    if (sErro.IndexOf(dr["desc_erro"].ToString()) != 0)
                                    {
                                        sErro = sErro + dr["desc_erro"].ToString() + "\n";
                                    }
                                    bReturn = false;
                                }
                            }
                        }

                        if (bReturn == false)
                        {
                            MessageBox.Show(sErro);
                        }
                    }
                    catch (Exception erro)
                    {
                        MessageBox.Show(erro.ToString());
                    }
                }
                usur.Close();
                dbTrans.Commit();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Sem conexão com a internet");
            }
        }

        /// <summary>
        /// Sends the id and representative code of every local order still lacking num_pedido (null
        /// or 0) to the web00003 service and stores the num_pedido values returned for each id.
        /// Returns true when the reply lacks the error literal, even if it held no rows; offline or
        /// on any exception it returns false without a message.
        /// </summary>
        public bool verificaPedidos(string sTipoConexao)
        {
            bool bReturn = false;

            if (this.conexaoInternet.IsConnected() == true)
            {
                int iCodRepres = this.buscaRepresentateLocal();

                // cod_emitente is selected but only cod_repres and id are written into the request
                // XML.
                string sSQLTest = "select " + iCodRepres.ToString() + " as cod_repres, cod_emitente, id from ped_venda where ped_venda.num_pedido isnull or ped_venda.num_pedido = 0";
                SQLiteCommand SQLTest = new SQLiteCommand(sSQLTest, conSqllite);
                SQLiteDataReader local = SQLTest.ExecuteReader();

                XmlDocument doc = new XmlDocument();
                XmlDeclaration xmldecl;
                xmldecl = doc.CreateXmlDeclaration("1.0", null, null);
                doc.AppendChild(xmldecl);

                XmlElement xmlpedidos = doc.CreateElement("pedidos");
                doc.AppendChild(xmlpedidos);

                while (local.Read())
                {
                    XmlElement xmlpedidosRow = doc.CreateElement("pedidosRow");
                    xmlpedidos.AppendChild(xmlpedidosRow);

                    XmlElement cod_repres = doc.CreateElement("cod_repres");
                    cod_repres.InnerText = local["cod_repres"].ToString();
                    xmlpedidosRow.AppendChild(cod_repres);

                    XmlElement id = doc.CreateElement("id");
                    id.InnerText = local["id"].ToString();
                    xmlpedidosRow.AppendChild(id);
                }
                local.Close();


                // InnerXml of the document includes the declaration, giving a body such as <?xml
                // version="1.0"?><pedidos><pedidosRow><cod_repres>123</cod_repres><id>7</id></pedidosRow></pedidos>.
                Byte[] data = System.Text.Encoding.UTF8.GetBytes(doc.InnerXml);

                string sUrl = "";
                TipoConexao conexao = new TipoConexao();
                sUrl = conexao.tipoConexao(sTipoConexao, "web00003");

                try
                {
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(sUrl);
                    request.ContentLength = data.Length;
                    request.Method = "POST";
                    request.ContentType = "text/xml";
                    Stream requestStream = request.GetRequestStream();
                    requestStream.Write(data, 0, data.Length);
                    WebResponse response = request.GetResponse();
                    Stream receiveStream = response.GetResponseStream();
                    string sResposta = new StreamReader(receiveStream).ReadToEnd();

                    // The error literal is searched anywhere in the reply text, so it is caught
                    // even when wrapped in other markup.
                    if (sResposta.IndexOf("Erro WebSpeed do processo messenger (6019)") == -1)
                    {
                        using (StringReader sr = new StringReader(sResposta))
                        {
                            DataSet ds = new DataSet();
                            //Read the contents
                            ds.ReadXml(sr);

                            // Guards the Tables[0] access for a reply that parses to no table.
                            if (ds.Tables.Count > 0)
                            {
                                SQLiteCommand cmd = new SQLiteCommand(sSQLTest, conSqllite);

                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    cmd.CommandText = "update ped_venda set     num_pedido = @num_pedido  where ped_venda.id = @id";
                                    cmd.Parameters.Clear();
                                    cmd.Parameters.AddWithValue("@num_pedido", Convert.ToInt64(dr["num_pedido"].ToString()));
                                    cmd.Parameters.AddWithValue("@id", Convert.ToInt64(dr["id"].ToString()));
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }

                        bReturn = true;
                    }
                }
                catch (Exception)
                { }
            }

            return bReturn;
        }

        /// <summary>
        /// Sends the num_pedido of every order with sit_ped below 5 to the web00004 service and
        /// writes the returned sit_ped onto the local order with the returned id. Orders whose
        /// sit_ped is null are not sent, since NULL &lt; 5 is not true in SQL. Errors are swallowed
        /// with no message.
        /// </summary>
        public void verificaSitPed(string sTipoConexao)
        {
            if (this.conexaoInternet.IsConnected() == true)
            {
                string sSQLTest = "select num_pedido from ped_venda where sit_ped < 5";
                SQLiteCommand SQLTest = new SQLiteCommand(sSQLTest, conSqllite);
                SQLiteDataReader local = SQLTest.ExecuteReader();

                XmlDocument doc = new XmlDocument();
                XmlDeclaration xmldecl;
                xmldecl = doc.CreateXmlDeclaration("1.0", null, null);
                doc.AppendChild(xmldecl);

                XmlElement xmlpedidos = doc.CreateElement("pedidos");
                doc.AppendChild(xmlpedidos);

                while (local.Read())
                {
                    XmlElement xmlpedidosRow = doc.CreateElement("pedidosRow");
                    xmlpedidos.AppendChild(xmlpedidosRow);

                    XmlElement num_pedido = doc.CreateElement("num_pedido");
                    num_pedido.InnerText = local["num_pedido"].ToString();
                    xmlpedidosRow.AppendChild(num_pedido);
                }
                local.Close();


                Byte[] data = System.Text.Encoding.UTF8.GetBytes(doc.InnerXml);

                string sUrl = "";
                TipoConexao conexao = new TipoConexao();
                sUrl = conexao.tipoConexao(sTipoConexao, "web00004");

                try
                {
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(sUrl);
                    request.ContentLength = data.Length;
                    request.Method = "POST";
                    request.ContentType = "text/xml";
                    Stream requestStream = request.GetRequestStream();
                    requestStream.Write(data, 0, data.Length);
                    WebResponse response = request.GetResponse();
                    Stream receiveStream = response.GetResponseStream();
                    string sResposta = new StreamReader(receiveStream).ReadToEnd();

                    if (sResposta.IndexOf("Erro WebSpeed do processo messenger (6019)") == -1)
                    {
                        using (StringReader sr = new StringReader(sResposta))
                        {
                            DataSet ds = new DataSet();
                            //Read the contents
                            ds.ReadXml(sr);

                            if (ds.Tables.Count > 0)
                            {
                                SQLiteCommand cmd = new SQLiteCommand(sSQLTest, conSqllite);

                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    cmd.CommandText = "update ped_venda set     sit_ped = @sit_ped  where ped_venda.id = @id";
                                    cmd.Parameters.Clear();
                                    cmd.Parameters.AddWithValue("@sit_ped", Convert.ToInt64(dr["sit_ped"].ToString()));
                                    cmd.Parameters.AddWithValue("@id", Convert.ToInt64(dr["id"].ToString()));
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// Asks the web00005 service for the current version and compares the reply text with the
        /// first three parts of the assembly version, e.g. "1.2.3". Any difference, including extra
        /// whitespace or an older server version, offers an update; when equal, the up-to-date
        /// message appears only when sOrigem is "Menu". Errors are shown.
        /// </summary>
        public void checaVersao(string sTipoConexao, string sOrigem)
        {
            string sUrl = "";
            string sVersao = "";
            string retorno = "";
            try
            {
                if (conexaoInternet.IsConnected())
                {
                    TipoConexao conexao = new TipoConexao();
                    sUrl = conexao.tipoConexao(sTipoConexao, "web00005?tipo=checar");

                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(sUrl);
                    WebResponse response = request.GetResponse();
                    Stream receiveStream = response.GetResponseStream();
                    using (StreamReader sr = new StreamReader(receiveStream))
                    {
                        //trabalhando o retorno do servidor
                        retorno = sr.ReadToEnd();

                        if (retorno.IndexOf("Erro WebSpeed do processo messenger (6019)") == -1)
                        {
                            //verifica versão de instalada
                            sVersao = GetVersion().ToString(3);

                            //verifica se a versão instalada é diferente da versão do servidor
                            if (retorno != sVersao)
                            {
                                DialogResult resposta = System.Windows.Forms.MessageBox.Show("Nova Versão disponivel: " + retorno + ", Atualizar agora? ", "Atualização", MessageBoxButtons.YesNo);
                                if (resposta == DialogResult.Yes)
                                {
                                    // The update runs only if the user answers Yes; the reply text
                                    // is passed on as the target version.
                                    this.atualiza(retorno);
                                }
                            }
                            else
                            {
                                if (sOrigem == "Menu")
                                {
                                    MessageBox.Show("Você ja possui a ultima versão");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception erro)
            {
                MessageBox.Show(erro.ToString());
            }
        }

        /// <summary>
        /// Hands the version to frmAtualizacao and shows it modally, so the caller waits until the
        /// form closes.
        /// </summary>
        public void atualiza(string pVersao)
        {
            frmAtualizacao form = new frmAtualizacao();
            form.setaVersao(pVersao);
            form.ShowDialog();

        }
    }
}
