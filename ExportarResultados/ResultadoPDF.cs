/*
 * Builds a PDF report of an electrical safety test from a Resultado_Final and saves it to the
 * given path. The constructor gets the detailed results once and creates the fonts and pens.
 * gravaResultadoPDF then draws the first page: a header, a table of general data and the final
 * verdict. It then calls geraPDFHP, geraPDFGB and geraPDFTF in the order given by the result
 * markers. All drawing goes through the shared fields gfx, page and offset. When a block would
 * pass the bottom limit, novaPagina stores the finished page, opens a new one and moves offset
 * below a short repeated header. insereNumeracao stamps "Pág n/N" on every page before the
 * document is saved.
 */
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using Serilog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using static System.Windows.Forms.MessageBox;

namespace ExportarResultados
{
    /// <summary>
    /// Builds one report per instance. ordem, aprovado, pages and gfxs are set only at construction
    /// or as drawing goes on, and gravaResultadoPDF does not reset them.
    /// </summary>
    class ResultadoPDF
    {
        public ILogger logger;
        /// <summary>
        /// Source of the summary values, read through busca_valor_por_marcador, and of the optional
        /// configuracao used for operator, identification and program rows.
        /// </summary>
        Resultado_Final resultado;
        /// <summary>
        /// Per-section detail arrays and configurations that drive the three section tables. They
        /// are fetched once, in the constructor.
        /// </summary>
        HGF_Resultado_Completo resultado_completo;
        string arquivoJSON, arquivo;
        /// <summary>
        /// Document, current page and its graphics context. novaPagina swaps page and gfx, so every
        /// draw call writes to the page that is current at that moment.
        /// </summary>
        PdfDocument document;
        PdfPage page;
        XGraphics gfx;
        /// <summary>
        /// Parallel lists holding each finished page and its XGraphics. The current page is never
        /// in them. insereNumeracao uses the graphics list to stamp page numbers at the end.
        /// </summary>
        List<PdfPage> pages;
        List<XGraphics> gfxs;
        XFont fontTitulo, fontTexto, fontTextoBold, fontInstrucao;
        XPen penBarra, penTabela, penCabecalhoRalnolor;
        /// <summary>
        /// Vertical drawing position in points on the current page. Every row advances it, and each
        /// new page resets it to 50.
        /// </summary>
        int offset;
        /// <summary>
        /// Running row number shown in the "Ordem" column. It continues across the HP, GB and TF
        /// sections and is incremented once per drawn row.
        /// </summary>
        int ordem = 1;
        /// <summary>
        /// Height in points of one table line in the section tables. Row blocks use multiples of it
        /// for the page-break checks.
        /// </summary>
        int lineHeight = 15;
        /// <summary>
        /// Set to true only when the final verdict text is exactly "APROVADO". The section methods
        /// use it as a fallback when a row result is malformed or disagrees.
        /// </summary>
        bool aprovado = false;

        /// <summary>
        /// Gets the detailed results right away, so any later change to _resultado's detailed data
        /// is not reflected in the report.
        /// </summary>
        public ResultadoPDF(Resultado_Final _resultado, string _arquivoJSON, string _arquivo, ILogger _logger)
        {
            logger = _logger;
            resultado = _resultado;
            arquivoJSON = _arquivoJSON;
            arquivo = _arquivo;
            resultado_completo = resultado.hgf_busca_resultado_completo();
            iniciaGFX();
        }

        /// <summary>
        /// Creates the shared fonts and pens and empties the page lists. It must run before any
        /// drawing method, because they all read these fields.
        /// </summary>
        void iniciaGFX()
        {
            fontTitulo = new XFont("Times New Roman", 20, XFontStyleEx.Bold);
            fontTexto = new XFont("Times New Roman", 12, XFontStyleEx.Regular);
            fontTextoBold = new XFont("Times New Roman", 12, XFontStyleEx.Bold);
            fontInstrucao = new XFont("Times New Roman", 10, XFontStyleEx.Regular);

            penBarra = new XPen(XColors.Black, 2);
            penTabela = new XPen(XColors.Black, 1);
            penCabecalhoRalnolor = new XPen(XColors.LightGray, 1);

            pages = new List<PdfPage>();
            gfxs = new List<XGraphics>();
        }

        /// <summary>
        /// Returns the saved file path on success. On any exception not handled inside the section
        /// methods, it shows an error dialog, logs the file name and the exception, and returns
        /// null without saving.
        /// </summary>
        public string gravaResultadoPDF()
        {
            try
            {
                document = new PdfDocument();
                document.Info.Title = "Relatório segurança elétrica";
                page = document.AddPage();
                gfx = XGraphics.FromPdfPage(page);

                // Top margin. The header method adds 45, so the title box starts at y 95.
                offset = 50;

                desenhaCabecalhoRalnolor();
                gfx.DrawString("Ensaio de segurança elétrica", fontTitulo, XBrushes.Black, new XRect(50, offset, 330, 90), XStringFormats.Center);
                if (File.Exists(Program.imagemLOGO_220x100))
                {
                    XImage imagemLogo = XImage.FromFile(Program.imagemLOGO_220x100);
                    // Converts pixel size to points (72 per inch) at the image resolution. For
                    // example, 220 px at 96 dpi gives 165 points wide. The height is centred in
                    // the 100-point band beside the title.
                    double imageWidth = imagemLogo.PixelWidth * 72 / imagemLogo.HorizontalResolution;
                    double imageHeight = imagemLogo.PixelHeight * 72 / imagemLogo.HorizontalResolution;

                    gfx.DrawImage(imagemLogo, 380, offset + (100 - imageHeight) / 2, imageWidth, imageHeight);
                }
                // Together with the next step, this moves offset from 95 to 200, below the title
                // band, where the data table starts.
                offset += 25;

                offset += 80;

                // The first row spans the full table width (x 50 to 545) and holds only the
                // centred "Ensaio" caption, so it has no inner divider.
                gfx.DrawLine(penTabela, 50, offset, 545, offset);
                gfx.DrawLine(penTabela, 50, offset, 50, offset + 20);
                gfx.DrawLine(penTabela, 545, offset, 545, offset + 20);
                gfx.DrawString("Ensaio", fontTextoBold, XBrushes.Black, new XRect(54, offset + 2, 495, 20), XStringFormats.Center);

                offset += 20;
                // Divides the label column (50 to 130) from the value column in the general data
                // rows.
                int colunaX = 130;
                gfx.DrawLine(penTabela, 50, offset, 545, offset);
                gfx.DrawLine(penTabela, 50, offset, 50, offset + 20);
                gfx.DrawLine(penTabela, colunaX, offset, colunaX, offset + 20);
                gfx.DrawLine(penTabela, 545, offset, 545, offset + 20);
                gfx.DrawString("Data-Hora", fontTextoBold, XBrushes.Black, new XRect(54, offset + 2, 66, 20), XStringFormats.TopLeft);

                // The value box is 176 points wide (416 - 240), starting 4 points right of the
                // divider.
                gfx.DrawString(resultado.busca_valor_por_marcador(Marcador_Resultado_HGF.DATA), fontTexto, XBrushes.Black, new XRect(colunaX + 4, offset + 2, 416 - 240, 20), XStringFormats.TopLeft);
                offset += 20;

                // The operator row appears only when a configuration is attached. Its text is the
                // operator code and name joined by " - ".
                if (resultado.configuracao != null)
                {
                    gfx.DrawLine(penTabela, 50, offset, 545, offset);
                    gfx.DrawLine(penTabela, 50, offset, 50, offset + 20);
                    gfx.DrawLine(penTabela, colunaX, offset, colunaX, offset + 20);
                    gfx.DrawLine(penTabela, 545, offset, 545, offset + 20);
                    gfx.DrawString("Operador", fontTextoBold, XBrushes.Black, new XRect(54, offset + 2, 66, 20), XStringFormats.TopLeft);

                    string valor_txt = resultado.configuracao.busca_valor_por_marcador_dados_gerais(CONFIG_DADOS_GERAIS.CODIGO_OPERADOR);
                    valor_txt += " - " + resultado.configuracao.busca_valor_por_marcador_dados_gerais(CONFIG_DADOS_GERAIS.NOME_OPERADOR);
                    gfx.DrawString(valor_txt, fontTexto, XBrushes.Black, new XRect(colunaX + 4, offset + 2, 416 - 240, 20), XStringFormats.TopLeft);
                    offset += 20;
                }

                gfx.DrawLine(penTabela, 50, offset, 545, offset);
                gfx.DrawLine(penTabela, 50, offset, 50, offset + 20);
                gfx.DrawLine(penTabela, colunaX, offset, colunaX, offset + 20);
                gfx.DrawLine(penTabela, 545, offset, 545, offset + 20);
                gfx.DrawString("Testador", fontTextoBold, XBrushes.Black, new XRect(54, offset + 2, 66, 20), XStringFormats.TopLeft);

                gfx.DrawString(resultado.busca_valor_por_marcador(Marcador_Resultado_Padrao.NUMERO_SERIE), fontTexto, XBrushes.Black, new XRect(colunaX + 4, offset + 2, 416 - 240, 20), XStringFormats.TopLeft);
                offset += 20;

                // With a configuration, identification comes from the typed code and an optional
                // program path row follows. Without one, the else branch uses the result's
                // description instead.
                if (resultado.configuracao != null)
                {
                    gfx.DrawLine(penTabela, 50, offset, 545, offset);
                    gfx.DrawLine(penTabela, 50, offset, 50, offset + 20);
                    gfx.DrawLine(penTabela, colunaX, offset, colunaX, offset + 20);
                    gfx.DrawLine(penTabela, 545, offset, 545, offset + 20);
                    gfx.DrawString("Identificação", fontTextoBold, XBrushes.Black, new XRect(54, offset + 2, 66, 20), XStringFormats.TopLeft);

                    gfx.DrawString(resultado.configuracao.busca_valor_por_marcador_dados_gerais(CONFIG_DADOS_GERAIS.CODIGO_DIGITADO), fontTexto, XBrushes.Black, new XRect(colunaX + 4, offset + 2, 411 - 240, 20), XStringFormats.TopLeft);
                    offset += 20;

                    string arquivoEnsaio = resultado.configuracao.busca_valor_por_marcador_dados_gerais(CONFIG_DADOS_GERAIS.ENDERECO_ARQUIVO);
                    if (!string.IsNullOrEmpty(arquivoEnsaio))
                    {
                        gfx.DrawLine(penTabela, 50, offset, 545, offset);
                        gfx.DrawLine(penTabela, 50, offset, 50, offset + 20);
                        gfx.DrawLine(penTabela, colunaX, offset, colunaX, offset + 20);
                        gfx.DrawLine(penTabela, 545, offset, 545, offset + 20);
                        gfx.DrawString("Programa", fontTextoBold, XBrushes.Black, new XRect(54, offset + 2, 100, 20), XStringFormats.TopLeft);

                        // Keeps the end of a long path. Leading characters are dropped one by one
                        // until "..." plus the rest measures at most 415 points, and then the
                        // "..." is prepended.
                        if (gfx.MeasureString(arquivoEnsaio, fontTexto).Width > 415)
                        {
                            while (gfx.MeasureString("..." + arquivoEnsaio, fontTexto).Width > 415)
                                arquivoEnsaio = arquivoEnsaio.Substring(1);
                            arquivoEnsaio = "..." + arquivoEnsaio;
                        }
                        gfx.DrawString(arquivoEnsaio, fontTexto, XBrushes.Black, new XRect(colunaX, offset + 2, 391, 20), XStringFormats.TopLeft);
                        offset += 20;
                    }
                }
                else
                {
                    gfx.DrawLine(penTabela, 50, offset, 545, offset);
                    gfx.DrawLine(penTabela, 50, offset, 50, offset + 20);
                    gfx.DrawLine(penTabela, colunaX, offset, colunaX, offset + 20);
                    gfx.DrawLine(penTabela, 545, offset, 545, offset + 20);
                    gfx.DrawString("Identificação", fontTextoBold, XBrushes.Black, new XRect(54, offset + 2, 66, 20), XStringFormats.TopLeft);

                    gfx.DrawString(resultado.busca_valor_por_marcador(Marcador_Resultado_HGF.DESCRICAO), fontTexto, XBrushes.Black, new XRect(colunaX + 4, offset + 2, 411 - 240, 20), XStringFormats.TopLeft);
                    offset += 20;
                }
                // Closes the general data table and leaves a 20-point gap before the verdict box.
                gfx.DrawLine(penTabela, 50, offset, 545, offset);
                offset += 20;

                // The verdict box is 40 points tall, split at x 150 into a label cell and a wide
                // cell for the verdict text.
                gfx.DrawLine(penTabela, 50, offset, 545, offset);
                gfx.DrawLine(penTabela, 50, offset + 40, 545, offset + 40);

                gfx.DrawLine(penTabela, 50, offset, 50, offset + 40);
                gfx.DrawLine(penTabela, 150, offset, 150, offset + 40);
                gfx.DrawLine(penTabela, 545, offset, 545, offset + 40);

                string restexto = resultado.busca_valor_por_marcador(Marcador_Resultado_HGF.RESULTADO_FINAL);
                gfx.DrawString("Resultado final", fontTexto, XBrushes.Black, new XRect(50, offset, 100, 40), XStringFormats.Center);
                // Only an exact "APROVADO" counts as passed and is drawn in green. Any other text,
                // including an empty one, is drawn in red and leaves aprovado false.
                if (restexto == "APROVADO")
                {
                    aprovado = true;
                    gfx.DrawString(restexto, fontTitulo, XBrushes.Green, new XRect(150, offset, 395, 40), XStringFormats.Center);
                }
                else
                    gfx.DrawString(restexto, fontTitulo, XBrushes.Red, new XRect(150, offset, 395, 40), XStringFormats.Center);

                // Skips the 40-point box plus a 20-point gap.
                offset += 60;

                // Column header row. The x positions 50, 100, 445 and 545 (Ordem, Medidas,
                // Resultado) are reused by every section row below.
                gfx.DrawLine(penTabela, 50, offset, 545, offset);
                gfx.DrawLine(penTabela, 50, offset, 50, offset + lineHeight);
                gfx.DrawLine(penTabela, 100, offset, 100, offset + lineHeight);
                gfx.DrawLine(penTabela, 445, offset, 445, offset + lineHeight);
                gfx.DrawLine(penTabela, 545, offset, 545, offset + lineHeight);
                gfx.DrawString("Ordem", fontTexto, XBrushes.Black, new XRect(50, offset, 50, lineHeight), XStringFormats.Center);
                gfx.DrawString("Medidas", fontTexto, XBrushes.Black, new XRect(100, offset, 395, lineHeight), XStringFormats.Center);
                gfx.DrawString("Resultado", fontTexto, XBrushes.Black, new XRect(445, offset, 100, lineHeight), XStringFormats.Center);
                offset += lineHeight;

                // Each marker holds the section's position as text. TF uses its enable marker as
                // its position.
                string ordemHP = resultado.busca_valor_por_marcador(Marcador_Resultado_HGF.HP_ORDEM_RESULTADO);
                string ordemGB = resultado.busca_valor_por_marcador(Marcador_Resultado_HGF.GB_ORDEM_RESULTADO);
                string ordemTF = resultado.busca_valor_por_marcador(Marcador_Resultado_HGF.TF_HABILITADO);

                // For each position 1, 2 and 3, only the first section (checked in the order HP,
                // GB, TF) whose marker equals that number is drawn. A section whose marker matches
                // no position is left out, and a slot shared by two markers draws only the first
                // one.
                if (ordemHP == "1")
                    geraPDFHP();
                else if (ordemGB == "1")
                    geraPDFGB();
                else if (ordemTF == "1")
                    geraPDFTF();

                if (ordemHP == "2")
                    geraPDFHP();
                else if (ordemGB == "2")
                    geraPDFGB();
                else if (ordemTF == "2")
                    geraPDFTF();

                if (ordemHP == "3")
                    geraPDFHP();
                else if (ordemGB == "3")
                    geraPDFGB();
                else if (ordemTF == "3")
                    geraPDFTF();

                // Closes the bottom border of the last row on the current page.
                gfx.DrawLine(penTabela, 50, offset, 545, offset);

                // Runs after all drawing, because the total page count is known only once the last
                // page exists.
                insereNumeracao();

                document.Save(arquivo);
            }
            catch (Exception ex)
            {
                Show("Os resultados não puderam ser gravados no arquivo PDF: " + arquivo, "Erro de gravação", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                logger.Error("Erro na gravação do arquivo: " + arquivo);
                logger.Debug(ex, "Exceção");
                return null;
            }
            return arquivo;
        }
#pragma warning disable CS0168 // A variável "ex" é declarada mas nunca é usada
        /// <summary>
        /// Draws the "Tensão suportável" section, one row per entry in resultado_HP. Each row has
        /// an optional configuration line and then a readings line. It returns without drawing
        /// anything when the array is null or empty.
        /// </summary>
        void geraPDFHP()
        {
            if (resultado_completo.resultado_HP == null)
                return;

            int lineCount = 0;

            int total = resultado_completo.resultado_HP.Length;
            if (total == 0)
                return;

            // Moves to a new page if the section title line would start below y 777 (792 - 15).
            if (offset > (792 - lineHeight))
                novaPagina();

            gfx.DrawLine(penTabela, 50, offset, 545, offset);
            gfx.DrawLine(penTabela, 50, offset, 50, offset + lineHeight);
            gfx.DrawLine(penTabela, 545, offset, 545, offset + lineHeight);
            gfx.DrawString("Tensão suportável", fontTextoBold, XBrushes.Black, new XRect(54, offset, 495, lineHeight), XStringFormats.Center);
            offset += lineHeight;
            for (int loop = 0; loop < total; loop++)
            {
                // A row takes two lines when a configuration exists (settings and readings) and
                // one line otherwise.
                if (resultado_completo.configuracao_HP == null)
                    lineCount = 1;
                else
                    lineCount = 2;

                // Breaks the page before a row block that would not fit. For example, with a
                // configuration, a row starting below y 762 goes to the next page.
                if (offset > (792 - lineHeight * lineCount))
                    novaPagina();

                gfx.DrawLine(penTabela, 50, offset, 545, offset);

                string[] str;
                // Top of the row block. The Ordem and Resultado cells are centred over the whole
                // block from here.
                int oldOffset = offset;

                if (resultado_completo.configuracao_HP != null)
                {
                    gfx.DrawLine(penTabela, 50, offset, 50, offset + lineHeight);
                    gfx.DrawLine(penTabela, 100, offset, 100, offset + lineHeight);
                    gfx.DrawLine(penTabela, 445, offset, 445, offset + lineHeight);
                    gfx.DrawLine(penTabela, 545, offset, 545, offset + lineHeight);

                    string valor = "";
                    // The configuration values are indexed by the same loop index as the results,
                    // so they need at least as many entries. This block has no local catch, so an
                    // exception here ends the whole export through gravaResultadoPDF's catch.
                    str = resultado_completo.configuracao_HP.valores[loop].vmin.Split('_');
                    valor += str[1] + "V a ";
                    str = resultado_completo.configuracao_HP.valores[loop].vmax.Split('_');
                    valor += str[1] + "V, ";
                    str = resultado_completo.configuracao_HP.valores[loop].ifalha.Split('_');
                    // Each value is stored as text with an underscore, and the second segment is
                    // used. For example, a current segment of "0.005" becomes 5 and is shown as
                    // "5mA". An unparsable current is shown as "0mA".
                    if (float.TryParse(str[1], out float current))
                    {
                        current *= 1000;
                        str[1] = current.ToString();
                    }
                    else
                        str[1] = "0";
                    valor += str[1] + "mA, ";

                    valor += resultado_completo.configuracao_HP.tempo + "s ";

                    gfx.DrawString("Configurações: " + valor, fontTexto, XBrushes.Black, new XRect(104, offset, 395, lineHeight), XStringFormats.TopLeft);
                    offset += lineHeight;
                    gfx.DrawLine(penTabela, 100, offset, 445, offset);
                }

                // Cell borders for the readings line, which is the second line when a
                // configuration was drawn and the only line otherwise.
                gfx.DrawLine(penTabela, 50, offset, 50, offset + lineHeight);
                gfx.DrawLine(penTabela, 100, offset, 100, offset + lineHeight);
                gfx.DrawLine(penTabela, 445, offset, 445, offset + lineHeight);
                gfx.DrawLine(penTabela, 545, offset, 545, offset + lineHeight);

                gfx.DrawString(ordem.ToString(), fontTexto, XBrushes.Black, new XRect(50, oldOffset, 50, lineHeight * lineCount), XStringFormats.Center);

                // Expects two segments with the verdict in the second. Anything else falls back to
                // the overall verdict and is logged.
                str = resultado_completo.resultado_HP[loop].resultado.Split('_');
                if (str == null)
                {
                    logger.Error("Erro resultado HP->Resultado: valor nulo");
                    logger.Error("HP " + resultado_completo.resultado_HP[loop].resultado);
                    if (aprovado)
                        gfx.DrawString("APROVADO", fontTexto, XBrushes.Green, new XRect(445, oldOffset, 100, lineHeight * lineCount), XStringFormats.Center);
                    else
                        gfx.DrawString("REPROVADO", fontTexto, XBrushes.Red, new XRect(445, oldOffset, 100, lineHeight * lineCount), XStringFormats.Center);
                }
                else if (str.Length == 2)
                {
                    // If the row says anything other than APROVADO while the overall verdict
                    // passed, APROVADO is drawn and the mismatch is logged. A failed run with
                    // "REP-IMAX" shows "REP CORRENTE". Any other failure text shows "REPROVADO".
                    if (str[1] == "APROVADO")
                        gfx.DrawString(str[1], fontTexto, XBrushes.Green, new XRect(445, oldOffset, 100, lineHeight * lineCount), XStringFormats.Center);
                    else
                    {
                        if (aprovado)
                        {
                            logger.Error("Erro resultado HP->Resultado: valor inconsistente APR");
                            logger.Error("HP " + resultado_completo.resultado_HP[loop].resultado);
                            gfx.DrawString("APROVADO", fontTexto, XBrushes.Green, new XRect(445, oldOffset, 100, lineHeight * lineCount), XStringFormats.Center);
                        }
                        else if (str[1] == "REP-IMAX")
                            gfx.DrawString("REP CORRENTE", fontTexto, XBrushes.Red, new XRect(445, oldOffset, 100, lineHeight * lineCount), XStringFormats.Center);
                        else
                        {
                            logger.Error("Erro resultado HP->Resultado: valor inconsistente REP");
                            logger.Error("HP " + resultado_completo.resultado_HP[loop].resultado);
                            gfx.DrawString("REPROVADO", fontTexto, XBrushes.Red, new XRect(445, oldOffset, 100, lineHeight * lineCount), XStringFormats.Center);
                        }
                    }
                }
                else
                {
                    logger.Error("Erro resultado HP->Resultado: valor inconsistente LENG");
                    logger.Error("HP " + resultado_completo.resultado_HP[loop].resultado);
                    string s1 = "";
                    for (int z = 0; z < str.Length; z++)
                        s1 += str[z] + " ";
                    logger.Error("HP " + s1);
                    if (aprovado)
                        gfx.DrawString("APROVADO", fontTexto, XBrushes.Green, new XRect(445, oldOffset, 100, lineHeight * lineCount), XStringFormats.Center);
                    else
                        gfx.DrawString("REPROVADO", fontTexto, XBrushes.Red, new XRect(445, oldOffset, 100, lineHeight * lineCount), XStringFormats.Center);
                }

                ordem++;

                // The voltage and current readings use the same underscore format. An
                // IndexOutOfRange from a value without a second segment is caught here, and "Erro
                // na leitura" is drawn instead.
                string strv = "Leituras:   ";
                try
                {
                    str = resultado_completo.resultado_HP[loop].v.Split('_');
                    strv += str[1] + "V    ";
                    str = resultado_completo.resultado_HP[loop].i.Split('_');
                    // Converts the current reading to milliamps. For example, 0.012 becomes
                    // "12mA", and unparsable text is shown as "0mA".
                    if (float.TryParse(str[1], out float current))
                    {
                        current *= 1000;
                        str[1] = current.ToString();
                    }
                    else
                        str[1] = "0";
                    strv += str[1] + "mA";
                }
                catch (Exception ex)
                {
                    // Logs the index, the raw voltage text and the segments from the last split
                    // that ran, to show which value failed.
                    logger.Error($"Loop {loop}, RHP {resultado_completo.resultado_HP[loop].v}");

                    if (str == null)
                        logger.Error("str NULL");
                    else
                    {
                        logger.Error($"str LEN {str.Length}");
                        for (int z = 0; z < str.Length; z++)
                            logger.Error($"str {z} {str[z]}");
                    }

                    logger.Error("Erro ao gerar PDF HP->Leituras: " + ex.Message);
                    strv = "Erro na leitura";
                }

                // Readings go on the last line of the row block, and offset then moves past the
                // whole block.
                gfx.DrawString(strv, fontTexto, XBrushes.Black, new XRect(104, offset, 395, lineHeight), XStringFormats.TopLeft);
                offset += lineHeight;
            }
        }
        /// <summary>
        /// Draws the "Continuidade de aterramento" section with the same row layout as geraPDFHP.
        /// Here the configuration has its own try/catch, so a bad configuration entry shows "Erro
        /// na configuração" instead of ending the export.
        /// </summary>
        void geraPDFGB()
        {
            if (resultado_completo.resultado_GB == null)
                return;

            int lineCount = 0;

            int total = resultado_completo.resultado_GB.Length;
            if (total == 0)
                return;

            if (offset > (792 - lineHeight))
                novaPagina();

            gfx.DrawLine(penTabela, 50, offset, 545, offset);
            gfx.DrawLine(penTabela, 50, offset, 50, offset + lineHeight);
            gfx.DrawLine(penTabela, 545, offset, 545, offset + lineHeight);
            gfx.DrawString("Continuidade de aterramento", fontTextoBold, XBrushes.Black, new XRect(54, offset, 495, lineHeight), XStringFormats.Center);
            offset += lineHeight;
            for (int loop = 0; loop < total; loop++)
            {
                if (resultado_completo.configuracao_GB == null)
                    lineCount = 1;
                else
                    lineCount = 2;

                if (offset > (792 - lineHeight * lineCount))
                    novaPagina();

                gfx.DrawLine(penTabela, 50, offset, 545, offset);

                string[] str;
                int oldOffset = offset;

                if (resultado_completo.configuracao_GB != null)
                {
                    gfx.DrawLine(penTabela, 50, offset, 50, offset + lineHeight);
                    gfx.DrawLine(penTabela, 100, offset, 100, offset + lineHeight);
                    gfx.DrawLine(penTabela, 445, offset, 445, offset + lineHeight);
                    gfx.DrawLine(penTabela, 545, offset, 545, offset + lineHeight);

                    // The prefix is kept in valor so the catch can log how far the text was built
                    // before the failure.
                    string valor = "Configurações: ";
                    try
                    {
                        // Configuration current is used as it is, in amps. Resistance is
                        // multiplied by 1000 to show milliohms. For example, "0.1" becomes
                        // "100mΩ", and unparsable text is kept unchanged.
                        valor += resultado_completo.configuracao_GB.valores[loop].i + "A, ";
                        if (float.TryParse(resultado_completo.configuracao_GB.valores[loop].r, out float r))
                        {
                            r *= 1000;
                            resultado_completo.configuracao_GB.valores[loop].r = r.ToString();
                        }
                        valor += resultado_completo.configuracao_GB.valores[loop].r + "mΩ, ";
                        valor += resultado_completo.configuracao_GB.tempo + "s ";
                    }
                    catch (Exception ex)
                    {
                        logger.Error("RGBI " + resultado_completo.configuracao_GB.valores[loop].i + ", RGBR " + resultado_completo.configuracao_GB.valores[loop].r + ", RGBT " + resultado_completo.configuracao_GB.tempo);
                        logger.Error("Config " + valor);
                        logger.Error("Erro ao gerar PDF GB->Configurações: " + ex.Message);
                        valor = "Erro na configuração";
                    }

                    gfx.DrawString(valor, fontTexto, XBrushes.Black, new XRect(104, offset, 395, lineHeight), XStringFormats.TopLeft);
                    offset += lineHeight;
                    gfx.DrawLine(penTabela, 100, offset, 445, offset);
                }

                gfx.DrawLine(penTabela, 50, offset, 50, offset + lineHeight);
                gfx.DrawLine(penTabela, 100, offset, 100, offset + lineHeight);
                gfx.DrawLine(penTabela, 445, offset, 445, offset + lineHeight);
                gfx.DrawLine(penTabela, 545, offset, 545, offset + lineHeight);

                gfx.DrawString(ordem.ToString(), fontTexto, XBrushes.Black, new XRect(50, oldOffset, 50, lineHeight * lineCount), XStringFormats.Center);

                // Exactly two segments gives the second one verbatim as the row verdict. Unlike
                // geraPDFHP, a failing verdict is shown even when the overall result passed. Any
                // other count falls back to the overall verdict. This local resultado hides the
                // field of the same name for the rest of the loop body.
                str = resultado_completo.resultado_GB[loop].resultado.Split('_');
                string resultado = "";
                if (str.Length != 2)
                {
                    logger.Error($"Loop {loop}");
                    logger.Error("RGBResultado " + resultado_completo.resultado_GB[loop].resultado);
                    if (str == null)
                        logger.Error("Erro resultado GB->Resultado: valor nulo");
                    else
                    {
                        logger.Error($"Erro resultado GB->Resultado: valor inconsistente LENG {str.Length}");
                        string s1 = "";
                        for (int z = 0; z < str.Length; z++)
                            s1 += str[z] + " ";
                        logger.Error("GB " + s1);
                    }
                    if (aprovado)
                        resultado = "APROVADO";
                    else
                        resultado = "REPROVADO";
                }
                else
                    resultado = str[1];

                // Only the exact text "APROVADO" is green. Every other verdict, including raw
                // codes, is red.
                if (resultado == "APROVADO")
                    gfx.DrawString(resultado, fontTexto, XBrushes.Green, new XRect(445, oldOffset, 100, lineHeight * lineCount), XStringFormats.Center);
                else
                    gfx.DrawString(resultado, fontTexto, XBrushes.Red, new XRect(445, oldOffset, 100, lineHeight * lineCount), XStringFormats.Center);

                ordem++;

                string strv = "Leituras:   ";
                try
                {
                    // The current reading is shown in amps from its second segment. The resistance
                    // reading is scaled to milliohms, for example "0.05" to "50mΩ". A missing
                    // segment is caught below.
                    str = resultado_completo.resultado_GB[loop].i.Split('_');
                    strv += str[1] + "A    ";
                    str = resultado_completo.resultado_GB[loop].r.Split('_');
                    if (float.TryParse(str[1], out float r))
                    {
                        r *= 1000;
                        str[1] = r.ToString();
                    }
                    strv += str[1] + "mΩ";
                } catch (Exception ex)
                {
                    logger.Error($"Loop {loop}, RGBI {resultado_completo.resultado_GB[loop].i}");
                    logger.Error($"Loop {loop}, RGBR {resultado_completo.resultado_GB[loop].r}");
                    logger.Error("Result " + strv);
                    if (str == null)
                        logger.Error("str NULL");
                    else
                    {
                        logger.Error($"str LEN {str.Length}");
                        for (int z = 0; z < str.Length; z++)
                            logger.Error($"str {z} {str[z]}");
                    }
                    
                    logger.Error("Erro ao gerar PDF GB->Leituras: " + ex.Message);
                    strv = "Erro na leitura";
                }

                gfx.DrawString(strv, fontTexto, XBrushes.Black, new XRect(104, offset, 395, lineHeight), XStringFormats.TopLeft);
                offset += lineHeight;
            }
        }

        /// <summary>
        /// Draws the "Teste funcional" section as a single row block from one resultado_TF object,
        /// not an array. Configuration and reading values are joined directly, with no underscore
        /// splitting.
        /// </summary>
        void geraPDFTF()
        {
            if (resultado_completo.resultado_TF == null)
                return;

            // Checks the title line first and then checks the row block separately below, so the
            // title can stay on one page while the block moves to the next.
            if (offset > (792 - lineHeight))
                novaPagina();

            gfx.DrawLine(penTabela, 50, offset, 545, offset);
            gfx.DrawLine(penTabela, 50, offset, 50, offset + lineHeight);
            gfx.DrawLine(penTabela, 545, offset, 545, offset + lineHeight);
            gfx.DrawString("Teste funcional", fontTextoBold, XBrushes.Black, new XRect(54, offset, 495, lineHeight), XStringFormats.Center);
            offset += lineHeight;

            // With a configuration, the block has four lines: the heading, the voltage/current/PF
            // ranges, the power ranges and the readings. Without one, it has only the readings
            // line. For example, four lines need offset at or above 732 to stay on this page.
            int lineCount = 0;
            if (resultado_completo.configuracao_TF == null)
                lineCount = 1;
            else
                lineCount = 4;

            if (offset > (792 - lineHeight * lineCount))
                novaPagina();

            gfx.DrawLine(penTabela, 50, offset, 545, offset);

            int oldOffset = offset;

            if (resultado_completo.configuracao_TF != null)
            {
                gfx.DrawLine(penTabela, 50, offset, 50, offset + lineHeight);
                gfx.DrawLine(penTabela, 100, offset, 100, offset + lineHeight);
                gfx.DrawLine(penTabela, 445, offset, 445, offset + lineHeight);
                gfx.DrawLine(penTabela, 545, offset, 545, offset + lineHeight);
                gfx.DrawString("Configurações:", fontTextoBold, XBrushes.Black, new XRect(104, offset, 495, lineHeight), XStringFormats.TopLeft);
                offset += lineHeight;

                gfx.DrawLine(penTabela, 50, offset, 50, offset + lineHeight);
                gfx.DrawLine(penTabela, 100, offset, 100, offset + lineHeight);
                gfx.DrawLine(penTabela, 445, offset, 445, offset + lineHeight);
                gfx.DrawLine(penTabela, 545, offset, 545, offset + lineHeight);
                string valor = "Tensão: " + resultado_completo.configuracao_TF.vmin + "V a " + resultado_completo.configuracao_TF.vmax + "V, ";
                valor += "Corrente: " + resultado_completo.configuracao_TF.imin + "A a " + resultado_completo.configuracao_TF.imax + "A, ";
                valor += "FP: " + resultado_completo.configuracao_TF.fpmin + " a " + resultado_completo.configuracao_TF.fpmax;
                gfx.DrawString(valor, fontTexto, XBrushes.Black, new XRect(104, offset, 495, lineHeight), XStringFormats.TopLeft);
                offset += lineHeight;

                gfx.DrawLine(penTabela, 50, offset, 50, offset + lineHeight);
                gfx.DrawLine(penTabela, 100, offset, 100, offset + lineHeight);
                gfx.DrawLine(penTabela, 445, offset, 445, offset + lineHeight);
                gfx.DrawLine(penTabela, 545, offset, 545, offset + lineHeight);
                valor = "Pot. ativa: " + resultado_completo.configuracao_TF.patmin + "W a " + resultado_completo.configuracao_TF.patmax + "W  Pot. aparente: " + resultado_completo.configuracao_TF.papmin + "VA a " + resultado_completo.configuracao_TF.papmax + "VA";
                gfx.DrawString(valor, fontTexto, XBrushes.Black, new XRect(104, offset, 495, lineHeight), XStringFormats.TopLeft);
                offset += lineHeight;

                gfx.DrawLine(penTabela, 100, offset, 445, offset);
            }

            gfx.DrawLine(penTabela, 50, offset, 50, offset + lineHeight);
            gfx.DrawLine(penTabela, 100, offset, 100, offset + lineHeight);
            gfx.DrawLine(penTabela, 445, offset, 445, offset + lineHeight);
            gfx.DrawLine(penTabela, 545, offset, 545, offset + lineHeight);

            // The row number and the verdict text are centred across all lines of the block. The
            // verdict is drawn in black exactly as stored, with no green or red check.
            gfx.DrawString(ordem.ToString(), fontTexto, XBrushes.Black, new XRect(50, oldOffset, 50, lineHeight * lineCount), XStringFormats.Center);
            gfx.DrawString(resultado_completo.resultado_TF.resultado, fontTexto, XBrushes.Black, new XRect(445, oldOffset, 100, lineHeight * lineCount), XStringFormats.Center);
            ordem++;

            string strv = "Leituras: " + resultado_completo.resultado_TF.v + "V, " + resultado_completo.resultado_TF.i + "A, " + resultado_completo.resultado_TF.pat + "W, " + resultado_completo.resultado_TF.pap + "VA, " + resultado_completo.resultado_TF.fp + "fp";
            gfx.DrawString(strv, fontTexto, XBrushes.Black, new XRect(104, offset, 395, lineHeight), XStringFormats.TopLeft);
            offset += lineHeight;
        }

        /// <summary>
        /// Closes the table at the current offset and adds the finished page and graphics to the
        /// lists for later numbering. It then opens a new page with a short header, the logo, and
        /// Data-Hora and Identificação rows. Drawing resumes at y 160 (50 + 20 header + 10 + 20 +
        /// 20 + 40).
        /// </summary>
        void novaPagina()
        {
            gfx.DrawLine(penTabela, 50, offset, 545, offset);

            pages.Add(page);
            gfxs.Add(gfx);

            page = document.AddPage();
            gfx = XGraphics.FromPdfPage(page);
            offset = 50;

            desenhaCabecalhoRalnolorSimplificado();
            offset += 10;
            if (File.Exists(Program.imagemLOGO_88x40))
            {
                XImage imagemLogo = XImage.FromFile(Program.imagemLOGO_88x40);
                double imageWidth = imagemLogo.PixelWidth * 72 / imagemLogo.HorizontalResolution;
                double imageHeight = imagemLogo.PixelHeight * 72 / imagemLogo.HorizontalResolution;

                // Centres the small logo at x 487 and vertically at offset + 20, which spans the
                // two 20-point rows drawn next.
                gfx.DrawImage(imagemLogo, 487 - imageWidth / 2, offset + 20 - imageHeight / 2, imageWidth, imageHeight);
            }

            int colunaX = 50;

            gfx.DrawLine(penTabela, 50, offset, 545, offset);
            gfx.DrawLine(penTabela, 50, offset, 50, offset + 20);
            gfx.DrawLine(penTabela, 120, offset, 120, offset + 20);
            gfx.DrawLine(penTabela, 545, offset, 545, offset + 20);
            gfx.DrawString("Data-Hora", fontTextoBold, XBrushes.Black, new XRect(54, offset + 2, 66, 20), XStringFormats.TopLeft);

            gfx.DrawString(resultado.busca_valor_por_marcador(Marcador_Resultado_HGF.DATA), fontTexto, XBrushes.Black, new XRect(124, offset + 2, 400 - 224, 20), XStringFormats.TopLeft);
            offset += 20;

            gfx.DrawLine(penTabela, 50, offset, 545, offset);
            gfx.DrawLine(penTabela, 50, offset, 50, offset + 20);
            gfx.DrawLine(penTabela, 120, offset, 120, offset + 20);
            gfx.DrawLine(penTabela, 545, offset, 545, offset + 20);
            gfx.DrawString("Identificação", fontTextoBold, XBrushes.Black, new XRect(colunaX + 4, offset + 2, 66, 20), XStringFormats.TopLeft);

            // Uses the typed code when a configuration exists and the result description
            // otherwise, like the identification row on the first page.
            gfx.DrawString(resultado.configuracao != null ? resultado.configuracao.busca_valor_por_marcador_dados_gerais(CONFIG_DADOS_GERAIS.CODIGO_DIGITADO) : resultado.busca_valor_por_marcador(Marcador_Resultado_HGF.DESCRICAO), fontTexto, XBrushes.Black, new XRect(120 + 4, offset + 2, 171, 20), XStringFormats.TopLeft);
            offset += 20;

            // The closing line stops at x 430 so it does not cross the logo, and a 40-point gap
            // follows before the table continues.
            gfx.DrawLine(penTabela, 50, offset, 430, offset);
            offset += 40;
        }
        #region CABEÇALHO
        /// <summary>
        /// Draws the full light-gray header box between y 50 and 90 with two centred text lines and
        /// an optional image. The box always uses fixed coordinates, so it assumes offset is 50
        /// when called, and it adds 45 to offset.
        /// </summary>
        void desenhaCabecalhoRalnolor()
        {
            gfx.DrawLine(penCabecalhoRalnolor, 50, 50, 545, 50);
            gfx.DrawLine(penCabecalhoRalnolor, 50, 90, 545, 90);
            gfx.DrawLine(penCabecalhoRalnolor, 50, 50, 50, 90);
            gfx.DrawLine(penCabecalhoRalnolor, 545, 50, 545, 90);

            gfx.DrawString("Documento gerado pelo software Ensaios WIFI", fontTexto, XBrushes.LightGray, new XRect(50, 50, 545 - 50, 20), XStringFormats.Center);
            gfx.DrawString("fornecido pela Ralnolor Ind. e Com. de Equip. Eletrônicos LTDA.", fontTexto, XBrushes.LightGray, new XRect(50, 70, 545 - 50, 20), XStringFormats.Center);

            if (File.Exists("rsc/lgetr"))
            {
                XImage imagemAlmedor = XImage.FromFile("rsc/lgetr");
                double imageWidth = imagemAlmedor.PixelWidth * 72 / imagemAlmedor.HorizontalResolution;
                double imageHeight = imagemAlmedor.PixelHeight * 72 / imagemAlmedor.HorizontalResolution;

                gfx.DrawImage(imagemAlmedor, 475, 55, imageWidth, imageHeight);
            }

            offset += 45;
        }

        void desenhaCabecalhoRalnolorSimplificado()
        {
            gfx.DrawLine(penCabecalhoRalnolor, 50, 50, 545, 50);
            gfx.DrawLine(penCabecalhoRalnolor, 50, 70, 545, 70);
            gfx.DrawLine(penCabecalhoRalnolor, 50, 50, 50, 70);
            gfx.DrawLine(penCabecalhoRalnolor, 545, 50, 545, 70);

            gfx.DrawString("Ensaios WIFI - Ralnolor Ind. e Com. de Equip. Eletrônicos LTDA.", fontTexto, XBrushes.LightGray, new XRect(50, 50, 545 - 50, 20), XStringFormats.Center);

            offset += 20;
        }
        /// <summary>
        /// N is the number of stored pages plus the current one. For example, two page breaks give
        /// count 3, so stored pages get "Pág 1/3" and "Pág 2/3". The current page, after the loop,
        /// gets "Pág 3/3" at y 802.
        /// </summary>
        void insereNumeracao()
        {
            int count = pages.Count() + 1;
            int pageCounter = 0;
            for (pageCounter = 0; pageCounter < (count - 1); pageCounter++)
            {
                gfxs[pageCounter].DrawString("Pág " + (pageCounter + 1).ToString() + "/" + count.ToString(), fontTexto, XBrushes.Black, new XRect(545 - 50, 802, 50, 20), XStringFormats.Center);
            }
            gfx.DrawString("Pág " + (pageCounter + 1).ToString() + "/" + count.ToString(), fontTexto, XBrushes.Black, new XRect(545 - 50, 802, 50, 20), XStringFormats.Center);
        }

        /// <summary>
        /// Draws an "Instrução:" heading and up to two lines in the smaller font, each cut to at
        /// most 341 points by removing characters from the end. Text beyond the second line is
        /// dropped. An empty instruction draws nothing and leaves offset unchanged.
        /// </summary>
        void insereInstrucao(string instrucao)
        {
            string instrucao_str1 = "";
            string instrucao_str2 = "";
            instrucao_str1 = instrucao;
            while (gfx.MeasureString(instrucao_str1, fontInstrucao).Width > 341)
                instrucao_str1 = instrucao_str1.Substring(0, instrucao_str1.Length - 1);
            if (instrucao_str1.Length < instrucao.Length)
            {
                // The second line starts where the first was cut. For example, a 60-character text
                // whose first 45 characters fit continues from character 45.
                instrucao_str2 = instrucao.Substring(instrucao_str1.Length);
                while (gfx.MeasureString(instrucao_str2, fontInstrucao).Width > 341)
                    instrucao_str2 = instrucao_str2.Substring(0, instrucao_str2.Length - 1);
            }
            if (instrucao_str1.Length > 0)
            {
                gfx.DrawString("Instrução:", fontTextoBold, XBrushes.Black, new XRect(104, offset, 495, lineHeight), XStringFormats.TopLeft);
                offset += lineHeight;
                gfx.DrawString(instrucao_str1, fontInstrucao, XBrushes.Black, new XRect(104, offset, 495, lineHeight), XStringFormats.TopLeft);
                offset += lineHeight;
                if (instrucao_str2.Length > 0)
                {
                    gfx.DrawString(instrucao_str2, fontInstrucao, XBrushes.Black, new XRect(104, offset, 495, lineHeight), XStringFormats.TopLeft);
                    offset += lineHeight;
                }
            }
        }

        /// <summary>
        /// Draws one line in the smaller font, cut from the end to 341 points. Null or empty text
        /// draws nothing and does not move offset.
        /// </summary>
        void insereObservacao(string observacao)
        {
            if (string.IsNullOrEmpty(observacao))
                return;
            string observado = observacao;
            while (gfx.MeasureString(observado, fontInstrucao).Width > 341)
                observado = observado.Substring(0, observado.Length - 1);
            gfx.DrawString(observado, fontInstrucao, XBrushes.Black, new XRect(104, offset, 495, lineHeight), XStringFormats.TopLeft);
            offset += lineHeight;
        }
        #endregion
    }
}
