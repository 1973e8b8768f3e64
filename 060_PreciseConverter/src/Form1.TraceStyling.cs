/*
 * Builds the styled geometry for converted map layers and picks the colour, width and kind each
 * output shape is drawn with. classify_types_of_trace takes one source shape of the current layer
 * ll and copies it with outPoint_system. Depending on the layer name and a type field, it then
 * adds that copy as is, dashes it through tracejar_linha, or clips a bathymetry line to the
 * quadrilateral rect1 to rect4, and puts the result into both newlayer and SHP_newFileLayer. For
 * several line layers it also records the new shape's uid in a per-layer dictionary with its
 * OBJECTID and type text. define_color_width_type later reads those dictionaries by the same uid,
 * so a shape from those layers must be classified before it is styled. desenharDXF turns each
 * vertex of a shape into a circle-and-cross marker, through desenharCirculo, or into a copy of the
 * symbols in a DXF file.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;

using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using System.Windows.Forms.Layout;
using System.Windows;
using System.IO;
using Color = System.Drawing.Color;

namespace PreciseConverter
{
    public partial class Form1 : Form
    {
        // Definir o padrão do tracejado para as bandas
        DRAROVEL_Shape tracejar_linha(DRAROVEL_Shape conv_tmp, DRAROVEL_Shape conv_tmp_traco)
        {
            // Comprimento de cada tracejado
            int porcentagem_traco = 50;

            // Modo de visualizacao do tracejado, alterna entre 0 e 3
            int visualizacao = 0;

            // Controle sobre parts do tracejado
            bool fazer_tracejado = false;

            // Walks the vertices of part 0 of conv_tmp and writes an on/off pattern into
            // conv_tmp_traco. Each emitted point either opens a new part, which starts a dash, or
            // is appended to the open part, which closes it; fazer_tracejado says which comes
            // next. The emitted points are every vertex plus points every porcentagem_traco units
            // along each segment, so dashes and gaps each run from one emitted point to the next.
            // The toggle state carries from one segment into the next, including through the
            // vertex points themselves.
            DRAROVEL_Point ultimo_ponto = conv_tmp.GetPoint(0, 0);

            // Loop para realizar o tracejado de cada part
            for (int part = 0; part < conv_tmp.GetPartSize(0); part++)
            {
                // Same value as the loop bound; it is used to spot the last vertex, which has no
                // following vertex to form a segment with.
                int tamPart = conv_tmp.GetPartSize(0);

                // Pegar os pontos inicial e final do segmento de reta
                double x1 = conv_tmp.GetPoint(0, part).X;
                double y1 = conv_tmp.GetPoint(0, part).Y;

                // Caso entre neste if, é o ultimo par de pontos da part, necessario porque ai o getpoint + 1 vai extrapolar posição
                if (part == tamPart - 1)
                {
                    // Termo o ultimo trecho do tracejado sem realizar um tracejado malfeito
                    ultimo_ponto = new DRAROVEL_Point(x1, y1);
                    // Se a linha nao e tracejada, iniciar tracejado, o qual termina no próximo if
                    if (fazer_tracejado == false)
                    {
                        // Entrando no comando para linha nova

                        // Comando para linha
                        conv_tmp_traco.AddPart();

                        // Ponto inicial da linha, ponto message = ponto na line sendo visualizado
                        conv_tmp_traco.AddPoint(ultimo_ponto);

                        // Muda o flag para fazer o tracejado ('Reta de fechamento que começa a ser tracejada')
                        fazer_tracejado = true;
                        // Reached when the previous emitted point closed a dash, so the last
                        // vertex opens a part that holds only that one point before the loop ends.
                        break;
                    }
                    // Caso seja um segmento que esteja sendo traçado fechar o tracejado aqui
                    else
                    {
                        // Ponto final da linha
                        conv_tmp_traco.AddPoint(ultimo_ponto);

                        // Closing the dash on the last vertex leaves no open part behind, and the
                        // break ends the walk because no segment starts at the last vertex.
                        fazer_tracejado = false;
                        break;
                    }

                }
                // Reached only while part + 1 is a valid index, because both paths of the
                // last-vertex branch above end with break.
                double x2 = conv_tmp.GetPoint(0, part + 1).X;
                double y2 = conv_tmp.GetPoint(0, part + 1).Y;


                // Calcular o vetor direcional do segmento de reta
                // Estou fazendo 2 == o tamanho do vetor, apenas vou pegar o direcional
                double[] segmentVector = new double[]
                {
                     x2 - x1,
                     y2 - y1
                };
                // Magnitude do vetor, comprimento do segmento

                double segmentLength = Math.Sqrt(Math.Pow(segmentVector[0], 2) + Math.Pow(segmentVector[1], 2));
                // Normalizar o vetor e jogar para a magnitude (valores)
                double[] unitVector = new double[]
                {
                    segmentVector[0] / segmentLength,
                    segmentVector[1] / segmentLength
                };

                // Calcular o numero de traços necessarios para inteirar o começo e final do tracejado
                double dashLineCounter = 0;

                // dashLineCounter is 0, so remainingDist starts as the whole segment length and
                // dashDistanceLeft starts at the segment start (x1, y1).
                double distanceToEnd = segmentLength;
                double remainingDist = distanceToEnd - dashLineCounter;
                // dashDistanceLeft is the distance travelled from (x1, y1) along unitVector, while
                // remainingDist is what is left from there to (x2, y2); the while loop below keeps
                // both in step.
                double dashDistanceLeft = dashLineCounter;

                // Criar o tracejado
                // Enquanto o traçado 'positivo ou negativo' for maior do que a distancia do ponto ainda pela frente
                ultimo_ponto = new DRAROVEL_Point(x1, y1);

                // The start vertex of every segment is itself an emitted point. It opens a dash if
                // none is open; otherwise it closes the current one, so a dash begun on the
                // previous segment ends exactly at this vertex.
                if (fazer_tracejado == false)
                {
                    // Entrando no comando para linha nova

                    // Comando para linha
                    conv_tmp_traco.AddPart();

                    // Ponto inicial da linha, ponto message = ponto na line sendo visualizado
                    conv_tmp_traco.AddPoint(ultimo_ponto);

                    // Muda o flag para fazer o tracejado
                    fazer_tracejado = true;

                }
                else
                {
                    // Ponto final da linha
                    conv_tmp_traco.AddPoint(ultimo_ponto);

                    fazer_tracejado = false;

                }

                // Dependendo do modo, aumentar a leitura do Tracejado
                switch (visualizacao)
                {
                    // Caso seja modo de visão 0, definir porcentagem_traco de 50 e visualizacao = 1
                    case 0:
                        // Every branch that writes porcentagem_traco writes 50, and the others
                        // leave its initial 50, so the dash step is 50 units on every segment.
                        // visualizacao is reset to 0 on each call and only advances through 0, 1,
                        // 2, 3 and back to 0, once per segment.
                        porcentagem_traco = 50;

                        visualizacao = 1;
                        break;

                    // Caso seja modo de visão 1, definir visualizacao = 2
                    case 1:
                        visualizacao = 2;
                        break;

                    // Caso seja modo de visão 2, definir visualizacao = 3
                    case 2:
                        visualizacao = 3;
                        break;

                    // Caso seja modo de visão 3, definir porcentagem_traco de 50 e visualizacao = 0
                    case 3:
                        porcentagem_traco = 50;
                        visualizacao = 0;
                        break;

                    // Caso não tenha nada disso, porcentagem_traco de 50
                    default:
                        porcentagem_traco = 50;
                        break;
                }

                // Enquanto a distancia restante for maior que um traçado, sempre tracejar
                while (Math.Abs(remainingDist) > porcentagem_traco)
                {

                    if (dashDistanceLeft > distanceToEnd)
                    {

                        dashDistanceLeft -= porcentagem_traco;

                    }
                    else
                    {

                        // Each pass moves one more step of 50 units from (x1, y1). Example: a
                        // 130-unit segment emits points at 50 and 100. After the second step
                        // remainingDist is 30, which is not above 50, so the loop stops and those
                        // last 30 units run to the next vertex, which the next iteration emits.
                        dashDistanceLeft += porcentagem_traco;

                    }
                    // Calcular o próximo ponto do tracejado
                    double nextX = x1 + unitVector[0] * dashDistanceLeft;
                    // Point at dashDistanceLeft along the unit direction, so inner points lie
                    // exactly on the segment between the two vertices.
                    double nextY = y1 + unitVector[1] * dashDistanceLeft;


                    // Adicionar o próximo ponto à lista de pontos do tracejado
                    ultimo_ponto = new DRAROVEL_Point(nextX, nextY);


                    // Recomputed after each step for the while test. A segment of 50 units or less
                    // gets no inner points. A zero-length segment, whose unitVector holds NaN from
                    // 0/0, starts with remainingDist 0 and never enters the loop, so the NaN is
                    // never used.
                    remainingDist = distanceToEnd - dashDistanceLeft;


                    // Same toggle as for the vertices, so the inner points keep alternating
                    // between opening and closing a dash from the state the start vertex left.
                    if (fazer_tracejado == false)
                    {
                        // Entrando no comando para linha nova

                        // Comando para linha
                        conv_tmp_traco.AddPart();

                        // Ponto inicial da linha, ponto message = ponto na line sendo visualizado
                        conv_tmp_traco.AddPoint(ultimo_ponto);

                        // Muda o flag para fazer o tracejado
                        fazer_tracejado = true;

                    }
                    else
                    {
                        // Ponto final da linha
                        conv_tmp_traco.AddPoint(ultimo_ponto);

                        fazer_tracejado = false;

                    }
                }

            }

            // This is the same object passed in as conv_tmp_traco, now holding the dash parts; the
            // callers here rebind tmp_final to it.
            return conv_tmp_traco;
        }

        // Definir a cor da linha
        System.Tuple<string, int, string> define_color_width_type(long cont_shape)
        {
            // String para dizer se é circulo ou uma linha para tracado da coisa
            string linha_circulo = "track";

            // String para definir a cor que deve ser utilizada
            string color = "1";

            // Definir a largura das linhas e dos pontos
            int width = 7;

            // Auxiliar Para ELif de cima
            string auxiliar;

            // Auxiliar ANC_LINHA - O primeiro é o tipo e o segundo é o tuple do dicionario final
            Tuple<string, string> auxAncLinha = Tuple.Create("", "");

            // Auxiliar para DataBat
            Tuple<string, string, Double> auxBat = Tuple.Create("", "", 0.0);


            // Escolhendo a cor e o tipo de cada layer
            switch (this.ll.Name)
            {
                // Pontos
                case "AEROPORTOS":
                    // Chooses a style for the shape with uid cont_shape from this.ll.Name and
                    // returns it as (colour code, width, kind). Kind is "Circle" for point markers
                    // and a track value for lines. Layers with sub-types look up the type text
                    // stored under cont_shape in that layer's dictionary, so cont_shape must be a
                    // uid recorded there; the other layers use fixed values. Example: on
                    // ANC_ACESSORIOS, a uid stored with "Boia" yields ("1", 1, "Circle").
                    linha_circulo = "Circle";
                    color = "3";
                    width = 4;
                    break;

                // Pontos
                case "ANC_ACESSORIOS":
                    linha_circulo = "Circle";
                    // In the dictionaries filled by classify_types_of_trace, Item1 is the OBJECTID
                    // and Item2 the type text. The switch below compares Item2 exactly, so any
                    // difference in spelling, case or accents falls through to default.
                    auxiliar = dicionario_anc_acessorios[cont_shape].Item2;
                    switch (auxiliar)
                    {
                        case "Boia":
                            color = "1";
                            width = 1;
                            break;
                        case "Colar de Amarra":
                            color = "2";
                            width = 1;
                            break;
                        case "Conector Poliéster":
                            color = "3";
                            width = 6;
                            break;
                        case "Triplate":
                            color = "1";
                            width = 7;
                            break;
                        default:
                            // Unknown accessory types get the same ("1", 7) as Triplate.
                            color = "1";
                            width = 7;
                            break;
                    }
                    break;

                //Pontos
                case "ANC_EVENTO":
                    linha_circulo = "Circle";
                    auxiliar = dicionario_anc_evento[cont_shape].Item2;

                    switch (auxiliar)
                    {
                        // Start and end events of the buried stretch share one style, so both ends
                        // of it look alike.
                        case "Início de Ancoragem Soterrada":
                            color = "2";
                            width = 6;
                            break;
                        case "Fim de Ancoragem Soterrada":
                            color = "2";
                            width = 6;
                            break;
                        case "TDP de Ancoragem":
                            color = "3";
                            width = 6;
                            break;
                        default:
                            color = "1";
                            width = 7;

                            break;
                    }
                    break;

                //Pontos
                case "ANC_FIXACAO":
                    linha_circulo = "Circle";
                    auxiliar = dicionario_anc_fixacao[cont_shape].Item2;
                    switch (auxiliar)
                    {
                        case "Âncora":
                            color = "4";
                            width = 1;
                            break;
                        case "Torpedo":
                            color = "4";
                            width = 1;
                            break;
                        case "Estaca":
                            color = "4";
                            width = 1;
                            break;
                        case "Piggyback":
                            color = "4";
                            width = 1;
                            break;
                        case "Poita":
                            color = "1";
                            width = 16;
                            break;
                        case "Peso Morto":
                            color = "4";
                            width = 16;
                            break;
                        default:
                            color = "1";
                            width = 7;
                            break;
                    }
                    break;

                // Linhas
                case "ANC_LINHA":
                    // The text read below is the AL_TIPO value classify_types_of_trace stored when
                    // the shape was added to newlayer.
                    linha_circulo = "track";
                    // Pegando o tipo da amarra
                    auxiliar = dicionario_anc_linha[cont_shape].Item2;
                    // Escolhendo a cor de acordo com o tipo de AMARRA!
                    switch (auxiliar)
                    {
                        case "AMARRA":
                            color = "2";
                            width = 6;
                            break;
                        case "AMARRA POLIESTER":
                            color = "3";
                            width = 6;
                            break;
                        case "ANCORAGEM DE DUTO":
                            color = "1";
                            width = 6;
                            break;
                        default:
                            color = "3";
                            width = 6;
                            break;
                    }
                    break;

                // Linhas
                case "BATIMETRIA":
                    // Depth lines get a fixed style; the BT_PROFU value stored in
                    // dicionario_batimetria is not consulted here.
                    linha_circulo = "Track";
                    color = "2";
                    width = 4;
                    break;

                case "BOIA_ABASTECIMENTO":
                    linha_circulo = "Circle";
                    color = "5";
                    width = 3;
                    break;

                // Linhas
                case "CABO_FIBRA_OTICA":
                    linha_circulo = "Track";
                    // Reads the FO_DESCR text stored during classification. All descriptions get
                    // width 5, and NORROTRO differs from the rest only by colour "2".
                    auxiliar = dicionario_cabo_fibra_otica[cont_shape].Item2;
                    switch (auxiliar)
                    {
                        case "NORROTRO":
                            color = "2";
                            width = 5;
                            break;
                        case "PROJETO":
                            color = "1";
                            width = 5;
                            break;
                        default:
                            color = "1";
                            width = 5;
                            break;
                    }
                    break;

                // Pontos
                case "DUTO_ACESSORIO":
                    linha_circulo = "Circle";

                    // Escolhendo o tipo de acordo com o acessório
                    auxiliar = dicionario_duto_acessorio[cont_shape].Item2;
                    switch (auxiliar)
                    {
                        case "Anodo":
                            color = "4";
                            width = 1;
                            break;

                        case "Cabeça de Tração":
                            color = "4";
                            width = 1;
                            break;

                        case "Calçamento":
                            color = "2";
                            width = 4;
                            break;

                        case "Dedo Chinês":
                            color = "4";
                            width = 15;
                            break;

                        case "Manta de Concreto":
                            color = "1";
                            width = 6;
                            break;

                        case "Uraduct":
                            color = "1";
                            width = 7;
                            break;
                        default:
                            color = "1";
                            width = 7;
                            break;
                    }
                    break;

                // Pontos
                case "DUTO_CONEXAO":
                    linha_circulo = "Circle";
                    auxiliar = dicionario_duto_conexao[cont_shape].Item2;
                    // The non-short-circuit | evaluates all three comparisons, with the same
                    // result as ||. Both branches use colour "3", so only the width tells these
                    // three connection types (3) from all others (1).
                    if (auxiliar == "Caixa de Emenda" | auxiliar == "Caixa de Junção" | auxiliar == "Conector Flexível")
                    {
                        color = "3";
                        width = 3;
                    }
                    else
                    {
                        color = "3";
                        width = 1;
                    }
                    break;

                // Pontos
                case "DUTO_CRUZAMENTO":
                    linha_circulo = "Circle";
                    auxiliar = dicionario_duto_cruzamento[cont_shape].Item2;
                    switch (auxiliar)
                    {
                        case "Cruzamento de Flexível":
                            color = "2";
                            width = 3;
                            break;

                        case "Cruzamento de Rígido":
                            color = "2";
                            width = 1;
                            break;
                        default:
                            color = "1";
                            width = 7;
                            break;
                    }
                    break;

                // Linhas
                case "DUTO_FLEXIVEL_UMBILICAL":
                    linha_circulo = "Track";
                    // Reads the FF_TIPO text stored during classification. The dashed "TRAÇO E
                    // PONTO" type and the "XYZ" type share ("2", 7), so on screen they differ only
                    // by the dashing.
                    auxiliar = dicionario_duto_flexivel_umbilical[cont_shape].Item2;

                    switch (auxiliar)
                    {
                        case "FLEXÍVEL":
                            color = "2";
                            width = 3;
                            break;

                        case "FLEXÍVEL NÃO MAPEADO TRAÇO E PONTO":
                            color = "2";
                            width = 7;
                            break;

                        case "FLEXÍVEL NÃO MAPEADO XYZ":
                            color = "2";
                            width = 7;
                            break;

                        case "MANGUEIRA":
                            color = "1";
                            width = 7;
                            break;

                        case "RISER":
                            color = "1";
                            width = 7;
                            break;
                        default:
                            color = "2";
                            width = 3;
                            break;
                    }
                    break;

                // Pontos
                case "DUTO_EVENTO":
                    linha_circulo = "Circle";
                    auxiliar = dicionario_duto_evento[cont_shape].Item2;
                    switch (auxiliar)
                    {
                        case "TDP de Flexível":
                            color = "2";
                            width = 3;
                            break;

                        case "TDP de Umbilical":
                            color = "2";
                            width = 1;
                            break;

                        case "Loop":
                            color = "2";
                            width = 2;
                            break;

                        case "Evento no Duto":
                            color = "4";
                            width = 1;
                            break;

                        // Stacked case labels give the start and end events of each pair the same
                        // style.
                        case "Início de Avaria":
                        case "Fim de Avaria":
                            color = "2";
                            width = 4;
                            break;

                        case "Início de Duto em Balanço":
                        case "Fim de Duto em Balanço":
                            color = "2";
                            width = 1;
                            break;

                        // Buried-pipe events use the largest width in this switch, 10, with colour
                        // "3".
                        case "Início de Duto Soterrado":
                        case "Fim de Duto Soterrado":
                            color = "3";
                            width = 10;
                            break;

                        case "Início de Trincheira":
                        case "Fim de Trincheira":
                            color = "3";
                            width = 3;
                            break;
                        default:
                            color = "1";
                            width = 7;
                            break;
                    }
                    break;

                // Linhas
                case "DUTO_RIGIDO":
                    linha_circulo = "Track";
                    // Reads the FR_TPSGO text stored during classification. Each mapped pipe type
                    // and its unmapped variant share colour and width; the unmapped ones differ
                    // only by being dashed in classify_types_of_trace.
                    auxiliar = dicionario_duto_rigido[cont_shape].Item2;
                    switch (auxiliar)
                    {
                        case "GASODUTO":
                            color = "2";
                            width = 1;
                            break;

                        case "GASODUTO NÃO MAPEADO":
                            color = "2";
                            width = 1;
                            break;

                        case "OLEODUTO":
                            color = "2";
                            width = 2;
                            break;

                        case "OLEODUTO NÃO MAPEADO":
                            color = "2";
                            width = 2;
                            break;

                        case "OUTROS RÍGIDOS NÃO MAPEADOS":
                            color = "2";
                            width = 4;
                            break;

                        case "SPOOL":
                            color = "2";
                            width = 1;
                            break;
                        default:
                            color = "2";
                            width = 4;
                            break;
                    }
                    break;

                // Linhas
                case "EQ_ANM":
                    linha_circulo = "Track";
                    color = "1";
                    width = 1;
                    break;

                // Pontos
                case "EQ_PLANTAS":
                    linha_circulo = "Track";
                    // The kind is Track even though width is picked per EP_TIPO text stored during
                    // classification. Unknown types fall back to the same ("1", 11) as "Outros
                    // Equipamentos".
                    auxiliar = dicionario_eq_plantas[cont_shape].Item2;
                    switch (auxiliar)
                    {
                        case "Subsea Manifold":
                            color = "1";
                            width = 1;
                            break;

                        case "Pipeline End Termination (PLET)":
                            color = "1";
                            width = 3;
                            break;

                        case "Pipeline End Manifold (PLEM)":
                            color = "1";
                            width = 4;
                            break;

                        case "ESDV":
                            color = "1";
                            width = 9;
                            break;

                        case "Subsea Boosting Systems (MOBO)":
                            color = "1";
                            width = 13;
                            break;

                        case "Template":
                            color = "1";
                            width = 2;
                            break;

                        case "Outros Equipamentos":
                            color = "1";
                            width = 11;
                            break;
                        default:
                            color = "1";
                            width = 11;
                            break;
                    }
                    break;

                // Pontos
                case "EQ_OUTROS":
                    linha_circulo = "Circle";
                    // Colour and width are not set in this case, so every EQ_OUTROS shape keeps
                    // the initial "1" and 7, with kind Circle.
                    auxiliar = dicionario_eq_outros[cont_shape].Item2;
                    break;

                // Pontos
                case "OBSTACULO_PONTUAL":
                    linha_circulo = "Circle";
                    auxiliar = dicionario_obstaculo_pontual[cont_shape].Item2;
                    switch (auxiliar)
                    {
                        case "Sucata":
                            color = "2";
                            width = 7;
                            break;

                        case "Obstáculo":
                            color = "2";
                            width = 2;
                            break;

                        case "Naufragado":
                            color = "2";
                            width = 2;
                            break;
                        default:
                            color = "1";
                            width = 7;
                            break;
                    }
                    break;

                // Linhas
                case "OBSTACULO_LINEAR":
                    // Linear obstacles use width 16, the largest value in this method, shared with
                    // Poita and Peso Morto.
                    linha_circulo = "Track";
                    color = "1";
                    width = 16;
                    break;

                // Pontos
                case "POCOS":
                    linha_circulo = "Circle";
                    color = "1";
                    width = 5;
                    break;

                // Pontos
                case "POCOS_SINALIZACAO":
                    linha_circulo = "Circle";
                    color = "1";
                    width = 7;
                    break;

                // Pontos
                case "PORTOS":
                    linha_circulo = "Circle";
                    color = "3";
                    width = 5;
                    break;

                // Linhas
                case "PROJETOS":
                    linha_circulo = "Track";
                    // The text compared here is whichever of PROJ_DESCR or PJ_DESCR
                    // classify_types_of_trace read for this shape.
                    auxiliar = dicionario_projetos[cont_shape].Item2;
                    switch (auxiliar)
                    {
                        case "Projeto de duto flexivel":
                            color = "2";
                            width = 3;
                            break;

                        case "Projeto de dutos rigidos":
                            color = "2";
                            width = 1;
                            break;

                        case "Projeto de manifold e PLEM":
                            color = "1";
                            width = 3;
                            break;

                        case "Projeto de plataformas fixas":
                            color = "1";
                            width = 3;
                            break;

                        case "Projeto de Cabo de Fibra Optica":
                            color = "1";
                            width = 1;
                            break;

                        case "Outros projetos":
                            color = "2";
                            width = 13;
                            break;
                        default:
                            color = "2";
                            width = 3;
                            break;
                    }
                    break;

                //Linhas
                case "UM_PLANTA":
                    linha_circulo = "Track";
                    color = "1";
                    width = 1;
                    break;

                // Layer names not listed draw as lines with ("1", 7). A new layer name needs a
                // case here and, if it looks up a dictionary, an entry recorded when its shapes
                // are classified.
                default:
                    linha_circulo = "Track";
                    color = "1";
                    width = 7;
                    break;

            }

            // Criar um tuple para lidar com o percurso
            Tuple<string, int, string> parador_de_linha_plesk = Tuple.Create(color, width, linha_circulo);

            // Retornar a cor, largura das linhas 
            return parador_de_linha_plesk;
        }

        // Classificar os tipos de linhas
        private void classify_types_of_trace(bool shape_firsttime, DRAROVEL_Shape tmp, DRAROVEL_LayerVector newlayer,
                                DRAROVEL_LayerVector newFileLayer, DRAROVEL_LayerSHP SHP_newFileLayer)
        {
            // Turns one source shape of layer ll into its output form and adds it to both newlayer
            // and SHP_newFileLayer. vertical is the copy made with outPoint_system and is added
            // whenever no dashing or clipping applies. tmp_final and tmp_bat are new Arc shapes
            // from newFileLayer that receive dashed or clipped output. Every dictionary entry is
            // keyed by newlayer.GetLastUid(), read right after newlayer.AddShape, which ties it to
            // the shape just added and lets define_color_width_type find it by that uid.
            DRAROVEL_Shape vertical = tmp.CreateCopyCS(outPoint_system);
            DRAROVEL_Shape tmp_bat = newFileLayer.CreateShape(DRAROVEL_ShapeType.Arc);
            DRAROVEL_Shape tmp_final = newFileLayer.CreateShape(DRAROVEL_ShapeType.Arc);
            DRAROVEL_Point point;

            // Incremented only in state "saiu -1000 pontos" and reset to 0 on re-entry, so it is 0
            // whenever that state is entered.
            int cont = 0; // Contador de pontos seguidos fora do quadrilatero
            // State of the bathymetry clipping machine. It moves between "inicio", "comecou_fora",
            // "esta_dentro", "saiu -1000 pontos" and "saiu +1000 pontos".
            string inLine = "inicio";
            // Set to true in the last state; it stops the vertex scan before the end of the line.
            bool printpoints = false;

            switch (ll.Name)
            {
                case "ANC_LINHA":
                    // Linha para ANC
                    string auxiliarAmarras = tmp.GetField("AL_TIPO").ToString();
                    // AMARRA and ANCORAGEM DE DUTO are dashed, and every other AL_TIPO value adds
                    // the plain copy. Every branch records the same (OBJECTID, AL_TIPO) tuple
                    // under the new uid.
                    switch (auxiliarAmarras)
                    {
                        case "AMARRA":
                            // tmp_final is rebound to the returned shape, the same object now
                            // filled with dash parts, and that shape is added instead of vertical.
                            tmp_final = tracejar_linha(vertical, tmp_final);
                            newlayer.AddShape(tmp_final);
                            SHP_newFileLayer.AddShape(tmp_final);

                            // Dicionario guardar para cor posteriormente
                            dicionario_anc_linha.Add(newlayer.GetLastUid(), Tuple.Create(tmp.GetField("OBJECTID").ToString(), tmp.GetField("AL_TIPO").ToString()));
                            break;
                        case "ANCORAGEM DE DUTO":
                            tmp_final = tracejar_linha(vertical, tmp_final);
                            newlayer.AddShape(tmp_final);
                            SHP_newFileLayer.AddShape(tmp_final);

                            // Dicionario guardar para cor posteriormente
                            dicionario_anc_linha.Add(newlayer.GetLastUid(), Tuple.Create(tmp.GetField("OBJECTID").ToString(), tmp.GetField("AL_TIPO").ToString()));
                            break;
                        case "AMARRA POLIÉSTER":
                            // The plain branches add vertical itself, so the copy made at the
                            // start of the method becomes the stored shape.
                            newlayer.AddShape(vertical);
                            SHP_newFileLayer.AddShape(vertical);

                            // Dicionario guardar para cor posteriormente
                            dicionario_anc_linha.Add(newlayer.GetLastUid(), Tuple.Create(tmp.GetField("OBJECTID").ToString(), tmp.GetField("AL_TIPO").ToString()));
                            break;


                        default:
                            newlayer.AddShape(vertical);
                            SHP_newFileLayer.AddShape(vertical);
                            // Dicionario guardar para cor posteriormente
                            dicionario_anc_linha.Add(newlayer.GetLastUid(), Tuple.Create(tmp.GetField("OBJECTID").ToString(), tmp.GetField("AL_TIPO").ToString()));

                            break;
                    }
                    break;


                // Clips a bathymetry line to the quadrilateral with corners rect1 to rect4. Each
                // run of vertices inside it goes into its own part of tmp_bat, and the segment
                // crossing the border is kept at each entry.
                case "BATIMETRIA":
                    // Linhas batimetria
                    for (int i = 0; i < (vertical.GetPartSize(0)); i++)
                    {
                        double x1 = vertical.GetPoint(0, i).X;
                        double y1 = vertical.GetPoint(0, i).Y;
                        // For i == 0 there is no previous vertex, so point_anterior equals the
                        // current point.
                        double x2 = x1;
                        double y2 = y1;

                        if (i > 0)
                        {
                            x2 = vertical.GetPoint(0, i - 1).X;
                            y2 = vertical.GetPoint(0, i - 1).Y;

                        }

                        point = new DRAROVEL_Point(x1, y1);
                        DRAROVEL_Point point_anterior = new DRAROVEL_Point(x2, y2);
                        double[] pnt = new double[2] { x1, y1 };
                        double[] p1 = new double[2] { rect1.X, rect1.Y };
                        double[] p2 = new double[2] { rect2.X, rect2.Y };
                        double[] p3 = new double[2] { rect3.X, rect3.Y };
                        double[] p4 = new double[2] { rect4.X, rect4.Y };

                        // Comparar se o ponto está dentro do quadrilatero
                        bool isInside = IsPointInQuadrilateral(pnt, p1, p2, p3, p4);

                        // Maquina de estados para cada linha da batimetria
                        switch (inLine)
                        {
                            // First vertex: if it is inside, it opens the first part; if outside,
                            // the machine waits for an entry.
                            case "inicio":
                                if (isInside == true)
                                {
                                    inLine = "esta_dentro";

                                    tmp_bat.AddPart();
                                    tmp_bat.AddPoint(point);
                                }
                                else
                                {
                                    inLine = "comecou_fora";
                                }
                                break;
                            case "comecou_fora":
                                if (isInside == true)
                                {
                                    inLine = "esta_dentro";
                                    tmp_bat.AddPart();
                                    // The previous, outside vertex is added first, so the part
                                    // begins with the segment that crosses into the area rather
                                    // than at the first inside vertex.
                                    tmp_bat.AddPoint(point_anterior);
                                    tmp_bat.AddPoint(point);


                                }
                                else
                                {
                                    inLine = "comecou_fora";
                                }
                                break;
                            case "esta_dentro":
                                if (isInside == true)
                                {
                                    inLine = "esta_dentro";
                                    tmp_bat.AddPoint(point);
                                }
                                else
                                {
                                    // This first outside vertex is not added, so the kept run ends
                                    // at the last inside vertex and the segment leaving the area
                                    // is dropped.
                                    inLine = "saiu -1000 pontos";
                                }
                                break;
                            case "saiu -1000 pontos":
                                if (isInside == true)
                                {
                                    cont = 0;
                                    inLine = "esta_dentro";

                                    // Re-entry starts a new part instead of appending, so the
                                    // outside stretch is not bridged by a straight line. As in
                                    // "comecou_fora", the previous vertex is added first.
                                    tmp_bat.AddPart();
                                    tmp_bat.AddPoint(point_anterior);
                                    tmp_bat.AddPoint(point);

                                }
                                else
                                {

                                    cont = cont + 1;
                                    // Example: after the vertex that leaves the area, 1000 further
                                    // consecutive outside vertices raise cont to 1000 and switch
                                    // the state. The next vertex, wherever it lies, sets
                                    // printpoints and ends the scan, so any later return to the
                                    // area is ignored.
                                    if (cont >= 1000)
                                    {
                                        inLine = "saiu +1000 pontos";
                                    }
                                }
                                break;
                            case "saiu +1000 pontos":
                                printpoints = true;
                                break;

                        }

                        if (printpoints == true)
                        {
                            // Breaks out of the for loop; a break inside the switch would only
                            // leave the switch.
                            break;
                        }

                    }
                    // tmp_bat is added even when no vertex fell inside, in which case this code
                    // has added no parts to it.
                    newlayer.AddShape(tmp_bat);
                    SHP_newFileLayer.AddShape(tmp_bat);

                    // Dicionario guardar para cor posteriormente
                    dicionario_batimetria.Add(newlayer.GetLastUid(), Tuple.Create(tmp.GetField("OBJECTID").ToString(), tmp.GetField("BT_PROFU").ToString()));
                    break;
                case "CABO_FIBRA_OTICA":

                    // Evento para CABO DE FIBRA OTICA a principio 1 tipo Norrotro não vai ser tracejado
                    string auxiliarFiberOptic = tmp.GetField("FO_DESCR").ToString();
                    // Only PROJETO is dashed. NORROTRO and other descriptions are copied
                    // unchanged.
                    switch (auxiliarFiberOptic)
                    {
                        case "PROJETO":
                            tmp_final = tracejar_linha(vertical, tmp_final);
                            newlayer.AddShape(tmp_final);
                            SHP_newFileLayer.AddShape(tmp_final);

                            // Dicionario guardar para cor posteriormente
                            dicionario_cabo_fibra_otica.Add(newlayer.GetLastUid(), Tuple.Create(tmp.GetField("OBJECTID").ToString(), tmp.GetField("FO_DESCR").ToString()));
                            break;

                        case "NORROTRO":
                            newlayer.AddShape(vertical);
                            SHP_newFileLayer.AddShape(vertical);

                            // Dicionario guardar para cor posteriormente
                            dicionario_cabo_fibra_otica.Add(newlayer.GetLastUid(), Tuple.Create(tmp.GetField("OBJECTID").ToString(), tmp.GetField("FO_DESCR").ToString()));
                            break;


                        default:
                            newlayer.AddShape(vertical);
                            SHP_newFileLayer.AddShape(vertical);
                            // Dicionario guardar para cor posteriormente
                            dicionario_cabo_fibra_otica.Add(newlayer.GetLastUid(), Tuple.Create(tmp.GetField("OBJECTID").ToString(), tmp.GetField("FO_DESCR").ToString()));

                            break;
                    }
                    break;
                case "DUTO_FLEXIVEL_UMBILICAL":
                    // Evento para FLEXIVEL, apenas o tipo traço e ponto vai ser tracejado
                    string auxiliarTypeFlexivel = tmp.GetField("FF_TIPO").ToString();
                    // Every branch records the same (OBJECTID, FF_TIPO) tuple. The branches differ
                    // only in whether the dashed tmp_final or the plain vertical is added.
                    switch (auxiliarTypeFlexivel)
                    {
                        case "FLEXÍVEL NÃO MAPEADO TRAÇO E PONTO":
                            tmp_final = tracejar_linha(vertical, tmp_final);
                            newlayer.AddShape(tmp_final);
                            SHP_newFileLayer.AddShape(tmp_final);

                            // Dicionario guardar para cor posteriormente
                            dicionario_duto_flexivel_umbilical.Add(newlayer.GetLastUid(), Tuple.Create(tmp.GetField("OBJECTID").ToString(), tmp.GetField("FF_TIPO").ToString()));
                            break;
                        case "FLEXÍVEL":
                            newlayer.AddShape(vertical);
                            SHP_newFileLayer.AddShape(vertical);

                            // Dicionario guardar para cor posteriormente
                            dicionario_duto_flexivel_umbilical.Add(newlayer.GetLastUid(), Tuple.Create(tmp.GetField("OBJECTID").ToString(), tmp.GetField("FF_TIPO").ToString()));
                            break;
                        case "FLEXÍVEL NÃO MAPEADO XYZ":
                            newlayer.AddShape(vertical);
                            SHP_newFileLayer.AddShape(vertical);

                            // Dicionario guardar para cor posteriormente
                            dicionario_duto_flexivel_umbilical.Add(newlayer.GetLastUid(), Tuple.Create(tmp.GetField("OBJECTID").ToString(), tmp.GetField("FF_TIPO").ToString()));
                            break;
                        case "MANGUEIRA":
                            newlayer.AddShape(vertical);
                            SHP_newFileLayer.AddShape(vertical);

                            // Dicionario guardar para cor posteriormente
                            dicionario_duto_flexivel_umbilical.Add(newlayer.GetLastUid(), Tuple.Create(tmp.GetField("OBJECTID").ToString(), tmp.GetField("FF_TIPO").ToString()));
                            break;
                        case "RISER":
                            newlayer.AddShape(vertical);
                            SHP_newFileLayer.AddShape(vertical);

                            // Dicionario guardar para cor posteriormente
                            dicionario_duto_flexivel_umbilical.Add(newlayer.GetLastUid(), Tuple.Create(tmp.GetField("OBJECTID").ToString(), tmp.GetField("FF_TIPO").ToString()));
                            break;


                        default:
                            newlayer.AddShape(vertical);
                            SHP_newFileLayer.AddShape(vertical);
                            // Dicionario guardar para cor posteriormente
                            dicionario_duto_flexivel_umbilical.Add(newlayer.GetLastUid(), Tuple.Create(tmp.GetField("OBJECTID").ToString(), tmp.GetField("FF_TIPO").ToString()));

                            break;
                    }
                    break;
                case "DUTO_RIGIDO":
                    // Evento para RIGIDO, apenas os tipos nao mapeados vao ser tracejados
                    string auxiliarTypeRigido = tmp.GetField("FR_TPSGO").ToString();
                    // The three unmapped values are dashed. GASODUTO, OLEODUTO, SPOOL and any
                    // other text reach default and add the plain copy.
                    switch (auxiliarTypeRigido)
                    {
                        case "GASODUTO NÃO MAPEADO":
                            tmp_final = tracejar_linha(vertical, tmp_final);
                            newlayer.AddShape(tmp_final);
                            SHP_newFileLayer.AddShape(tmp_final);

                            // Dicionario guardar para cor posteriormente
                            dicionario_duto_rigido.Add(newlayer.GetLastUid(), Tuple.Create(tmp.GetField("OBJECTID").ToString(), tmp.GetField("FR_TPSGO").ToString()));
                            break;
                        case "OLEODUTO NÃO MAPEADO":
                            tmp_final = tracejar_linha(vertical, tmp_final);
                            newlayer.AddShape(tmp_final);
                            SHP_newFileLayer.AddShape(tmp_final);

                            // Dicionario guardar para cor posteriormente
                            dicionario_duto_rigido.Add(newlayer.GetLastUid(), Tuple.Create(tmp.GetField("OBJECTID").ToString(), tmp.GetField("FR_TPSGO").ToString()));
                            break;
                        case "OUTROS RÍGIDOS NÃO MAPEADOS":
                            tmp_final = tracejar_linha(vertical, tmp_final);
                            newlayer.AddShape(tmp_final);
                            SHP_newFileLayer.AddShape(tmp_final);

                            // Dicionario guardar para cor posteriormente
                            dicionario_duto_rigido.Add(newlayer.GetLastUid(), Tuple.Create(tmp.GetField("OBJECTID").ToString(), tmp.GetField("FR_TPSGO").ToString()));
                            break;

                        default:
                            newlayer.AddShape(vertical);
                            SHP_newFileLayer.AddShape(vertical);
                            // Dicionario guardar para cor posteriormente
                            dicionario_duto_rigido.Add(newlayer.GetLastUid(), Tuple.Create(tmp.GetField("OBJECTID").ToString(), tmp.GetField("FR_TPSGO").ToString()));

                            break;
                    }
                    break;

                // EQ_ANM, OBSTACULO_LINEAR and UM_PLANTA record no dictionary entry;
                // define_color_width_type gives them fixed styles without a lookup.
                case "EQ_ANM":
                    newlayer.AddShape(vertical);
                    SHP_newFileLayer.AddShape(vertical);
                    break;

                case "EQ_PLANTAS":
                    // Evento EQ_PLANT, nenhum dos tipos vai tracejado
                    newlayer.AddShape(vertical);
                    SHP_newFileLayer.AddShape(vertical);


                    // EP_TIPO is stored so define_color_width_type can choose a width per
                    // equipment type.
                    dicionario_eq_plantas.Add(newlayer.GetLastUid(), Tuple.Create(tmp.GetField("OBJECTID").ToString(), tmp.GetField("EP_TIPO").ToString()));
                    break;

                case "OBSTACULO_LINEAR":
                    newlayer.AddShape(vertical);
                    SHP_newFileLayer.AddShape(vertical);
                    break;

                case "PROJETOS":
                    // Evento projeto, todos os tipos vao tracejados
                    tmp_final = tracejar_linha(vertical, tmp_final);
                    newlayer.AddShape(tmp_final);
                    SHP_newFileLayer.AddShape(tmp_final);

                    // Dicionario guardar para cor posteriormente
                    try
                    {
                        // The description field may be named PROJ_DESCR or PJ_DESCR. PROJ_DESCR is
                        // tried first, and the bare catch sends any exception raised in this block
                        // to the PJ_DESCR path.
                        string objeto_projeto = tmp.GetField("OBJECTID").ToString();
                        string projeto = tmp.GetField("PROJ_DESCR").ToString();
                        dicionario_projetos.Add(newlayer.GetLastUid(), Tuple.Create(objeto_projeto, projeto));
                    }
                    catch
                    {
                        string objeto_projeto = tmp.GetField("OBJECTID").ToString();
                        string projeto = tmp.GetField("PJ_DESCR").ToString();
                        dicionario_projetos.Add(newlayer.GetLastUid(), Tuple.Create(objeto_projeto, projeto));
                    }

                    break;

                case "UM_PLANTA":
                    newlayer.AddShape(vertical);
                    SHP_newFileLayer.AddShape(vertical);
                    break;

                // Unlisted layers get the plain copy and no dictionary entry.
                default:
                    newlayer.AddShape(vertical);
                    SHP_newFileLayer.AddShape(vertical);

                    break;
            }

        }

        // Desenhar um circulo com uma cruz em cada ponto da linha
        DRAROVEL_Shape desenharCirculo(DRAROVEL_Shape conv_tmp, DRAROVEL_Shape conv_tmp_circ)
        {
            // For every vertex of part 0 of conv_tmp, adds to conv_tmp_circ a circle stroked by
            // StrokeArc from angle 0 to 2π and a cross of two strokes through its centre, each in
            // its own part. The cross arms reach 0.1 from the centre against the 0.15 arc values.
            // Example: vertex (10, 20) gives the vertical stroke (10, 20.1) to (10, 19.9) and the
            // horizontal stroke (10.1, 20) to (9.9, 20). The object returned is the conv_tmp_circ
            // that was passed in.
            DRAROVEL_Point3D circlePoint;

            // Percorrendo todos os parts existentes na conv_tmp
            for (int part = 0; part < conv_tmp.GetPartSize(0); part++)
            {

                double animation_circleX = conv_tmp.GetPoint(0, part).X;
                double animation_circleY = conv_tmp.GetPoint(0, part).Y;

                circlePoint = new DRAROVEL_Point3D(animation_circleX, animation_circleY, 0);

                // A new part keeps the circle from joining the previous cross.
                conv_tmp_circ.AddPart();

                conv_tmp_circ.StrokeArc(circlePoint, 0.15, 0.15, 0, 2 * Math.PI, 0, 30);

                // Separate parts keep the vertical stroke from joining the circle's last point and
                // the horizontal stroke from joining the vertical one.
                conv_tmp_circ.AddPart();

                DRAROVEL_Point linePoint1 = new DRAROVEL_Point(circlePoint.X, circlePoint.Y + 0.1);
                DRAROVEL_Point linePoint2 = new DRAROVEL_Point(circlePoint.X, circlePoint.Y - 0.1);

                conv_tmp_circ.AddPoint(linePoint1);
                conv_tmp_circ.AddPoint(linePoint2);

                conv_tmp_circ.AddPart();

                DRAROVEL_Point linePoint3 = new DRAROVEL_Point(circlePoint.X + 0.1, circlePoint.Y);
                DRAROVEL_Point linePoint4 = new DRAROVEL_Point(circlePoint.X - 0.1, circlePoint.Y);

                conv_tmp_circ.AddPoint(linePoint3);
                conv_tmp_circ.AddPoint(linePoint4);


            }


            // Retornando a forma com os circulos
            return conv_tmp_circ;
        }

        // Desenhar a layer do arquivo DXF devidamente tratada
        DRAROVEL_Shape desenharDXF(DRAROVEL_Shape conv_tmp, DRAROVEL_Shape conv_tmp_simb, string caminhoArquivoDXF, double aproamento)
        {
            // Picks the marker style from the two radio buttons. Circles_radiobtn delegates to
            // desenharCirculo, and Symbols_radiobtn copies every shape of the DXF file at
            // caminhoArquivoDXF to each vertex of part 0 of conv_tmp. Circles is tested first, and
            // if neither is checked, conv_tmp_simb is returned as it was passed.
            if (this.Circles_radiobtn.Checked == true)
            {
                conv_tmp_simb = this.desenharCirculo(conv_tmp, conv_tmp_simb);
            }
            else if (this.Symbols_radiobtn.Checked == true)
            {
                // The loop variable is a vertex index within part 0, as in the other methods here.
                for (int part = 0; part < conv_tmp.GetPartSize(0); part++)
                {
                    double x1 = conv_tmp.GetPoint(0, part).X;
                    double y1 = conv_tmp.GetPoint(0, part).Y;

                    DRAROVEL_Point3D point = new DRAROVEL_Point3D(x1, y1, 0);

                    conv_tmp_simb.AddPart();

                    // The DXF file is loaded into a new layer and added to GIS once per vertex,
                    // then removed by name at the end of the same iteration. The name must stay
                    // "layerDXF" both here and in the Delete call.
                    DRAROVEL_LayerDXF layerDXF = new DRAROVEL_LayerDXF();
                    layerDXF.Name = "layerDXF";
                    layerDXF.Path = caminhoArquivoDXF;
                    this.GIS.Add(layerDXF);

                    // Read after the layer has joined GIS; it bounds the loop below, which reads
                    // shapes by uid from 1 through this value inclusive.
                    long lastUidSim = layerDXF.GetLastUid();

                    for (long i = 1; i <= lastUidSim; i++)
                    {
                        DRAROVEL_Shape tmp_simb = layerDXF.GetShape(i);

                        // Inicio da Rotação de simbolos

                        if (aproamento != 0)
                        {
                            // aproamento is in degrees. Example: 90 gives π/2, so the cosine is 0
                            // and the sine is 1. A value of exactly 0 skips the transform
                            // altogether.
                            double aproamento_radiano = aproamento * Math.PI / 180;

                            // The rotation matrix is centred on the symbol origin, which is then
                            // placed at the current vertex. It is applied only to this symbol shape.
                            tmp_simb.Transform(new DRAROVEL_Point3D(0, 0, 0), Math.Cos(aproamento_radiano), Math.Sin(aproamento_radiano), 0, -Math.Sin(aproamento_radiano), Math.Cos(aproamento_radiano), 0, 0, 0, 1, 0, 0, 0, false);
                        }

                        // Fim da rotação de simbolos

                        long numParts_simb = tmp_simb.GetNumParts();

                        // Each symbol shape, and each part within it, starts new parts in
                        // conv_tmp_simb, so separate symbol strokes are not joined to one another
                        // or to the previous vertex's symbol.
                        conv_tmp_simb.AddPart();

                        for (int j = 0; j < numParts_simb; j++)
                        {
                            long partSize_simb = tmp_simb.GetPartSize(j);

                            conv_tmp_simb.AddPart();
                            // Points of each symbol part are copied in their stored order, so the
                            // stroke order of the symbol is kept.
                            for (int k = 0; k < partSize_simb; k++)
                            {
                                DRAROVEL_Point pointVoz = tmp_simb.GetPoint(j, k);

                                // Symbol coordinates are treated as offsets from the origin and
                                // shifted by the vertex, using only X and Y. Example: vertex (100,
                                // 200) and symbol point (1, -2) give (101, 198).
                                DRAROVEL_Point pointMaria = new DRAROVEL_Point(point.X + pointVoz.X, point.Y + pointVoz.Y);

                                conv_tmp_simb.AddPoint(pointMaria);

                            }
                        }



                    }

                    this.GIS.Delete("layerDXF");
                }

            }

            // Retornando a layer para posterior uso na conv_tmp_final com os layers para adição
            return conv_tmp_simb;
        }
    }
}
