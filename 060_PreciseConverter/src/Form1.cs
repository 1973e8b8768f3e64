/*
 * Turns point features into map symbols. classify_types_of_point copies a source shape with
 * outPoint_system and picks a symbol from two things: the name of the layer held in ll, and a type
 * attribute read from the feature. For most layers each type value maps to a DXF file in the
 * application base directory, which desenharDXF draws at the copied point. Some layers and types
 * get a circle from desenharCirculo instead. Each result goes into both newlayer and
 * SHP_newFileLayer. For most named layers the shape's uid in newlayer is also stored, with source
 * attributes, in a dictionary for that layer.
 */
using System;
using System.IO;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;

namespace PreciseConverter
{
    public partial class Form1 : Form
    {
        private bool select_from_SGO;
        private int marginleft = 27;
        private DRAROVEL_ViewerWnd viewer;
        private char SEPARATOR_char;
        private char SEPARATOR_charOut;
        private int cont_GERAL;
        private int AMOUNT_of_open_files;
        /// <summary>
        /// The Name of this layer, not anything on the shape passed in, decides which branch of
        /// classify_types_of_point runs and therefore which attribute fields are read. Whatever ll
        /// holds at call time governs the classification.
        /// </summary>
        private DRAROVEL_LayerVector ll;
        private DRAROVEL_RendererAbstract rdr;
        private System.Drawing.Point old_rectPos;
        private System.Drawing.Point old_rectPos2;
        private DRAROVEL_Point rect1;
        private DRAROVEL_Point rect2;
        private DRAROVEL_Point rect3;
        private DRAROVEL_Point rect4;
        private System.ComponentModel.IContainer components;
        private GroupBox DatumProjBox;
        private ComboBox comboBox_DatumIn;
        private ComboBox comboBox_DatumOut;
        private Label label4;
        private Label label8;
        private ComboBox comboBox_ProjOut;
        private ComboBox comboBox_ProjIn;
        private Label label7;
        private Label label6;
        private TextBox textBox_warning;
        private GroupBox kml_trkBox;
        private TextBox textBox_kmlfile;
        private Button buttonkml_trk;
        private Label label14;
        private Button button_loadtrk;
        private GroupBox convertfileBox;
        private GroupBox groupBox3;
        private Label label5;
        private ComboBox comboBox_separator;
        private Button button_loadfile;
        private Label label2;
        private TextBox textBox_FilePath;
        private GroupBox groupBox4;
        private Label label9;
        private ComboBox comboBox_separatorOut;
        private Button button_convertFile;
        private GroupBox convertPointBox;
        private GroupBox groupBox1;
        private TextBox latitudeBox0;
        private TextBox longitudeBox0;
        private Label latitude0;
        private Label longitude0;
        private GroupBox groupBox2;
        private Label label1;
        private Label label3;
        private TextBox latitudeBox1;
        private TextBox longitudeBox1;
        private Button button_converter;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripTextBox1;
        private ToolStripMenuItem toolStripTextBox2;
        private ToolStripMenuItem toolStripTextBox3;
        private ToolStripMenuItem toolStripTextBox4;
        private ToolStripMenuItem showZoneTableToolStripMenuItem;
        private OpenFileDialog openFileDialog1;
        private SaveFileDialog saveFileDialog1;
        private OpenFileDialog openFileDialog2;
        private SaveFileDialog saveFileDialog2;
        private GroupBox fitSHPBox;
        private OpenFileDialog openFileDialog3;
        private GroupBox groupBox6;
        private Button button_LoadSHP;
        private Label label11;
        private TextBox textBox1;
        private Button button2;
        private SaveFileDialog saveFileDialog3;
        private DRAROVEL_ViewerWnd GIS;
        private Label label10;
        private Label label12;
        private Label label13;
        private Label label15;
        private Label label16;
        private ToolStripMenuItem selectFenceFromSHPToolStripMenuItem;
        private TextBox shp_fileListBox;
        private Button Load_SHP_btn;
        private OpenFileDialog openFileDialog4;
        private DRAROVEL_ControlLegend draroVel_ControlLegend1;
        private Label label17;
        private FolderBrowserDialog folderBrowserDialog1;
        private Panel panel1;
        private RadioButton radiobtn_Area;
        private RadioButton radioBtn_Drag;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private Label Aviso_SGO;
        private Label label18;
        private Button button_gotoXY;
        private GroupBox groupBox5;
        private TextBox textBox_coordEN;
        private ProgressBar progressBar1;
        private Label label19;
        private Label label20;
        private RadioButton Circles_radiobtn;
        private RadioButton Symbols_radiobtn;
        private GroupBox groupBox7;
        private GroupBox groupBoxTRKtoDXF;
        private TextBox textBoxTrkFile;
        private Label label21;
        private Button buttonLoadTRK;
        private Button trkToDXFButton;
        private OpenFileDialog openFileDialogTRKFileToConvert;

        /// <summary>
        /// Builds one symbol shape for the feature tmp and stores it. newFileLayer only supplies
        /// the new polygon. The finished shape, as one object, is added to newlayer and to
        /// SHP_newFileLayer, and for most named layers it is also recorded in a dictionary. All
        /// attribute reads come from tmp, while placement comes from its copy.
        /// </summary>
        private void classify_types_of_point(DRAROVEL_Shape tmp, DRAROVEL_LayerVector newlayer, DRAROVEL_LayerVector newFileLayer, DRAROVEL_LayerSHP SHP_newFileLayer)
        {
            // The copy is made with outPoint_system, so the symbol is placed in that system's
            // coordinates. Attribute reads below still go to tmp, not to this copy.
            DRAROVEL_Shape centroid = tmp.CreateCopyCS(outPoint_system);
            // viza is the polygon every branch hands to a draw call, and each call's return value
            // replaces it. When no inner case matches, this polygon as created here is what gets
            // added to the layers.
            DRAROVEL_Shape viza = newFileLayer.CreateShape(DRAROVEL_ShapeType.Polygon);
            string path = "";
            DRAROVEL_Point location = centroid.GetPoint(0, 0);
            // Stays 0 unless a branch parses an _APRO field. Branches that pass a literal 0 to
            // desenharDXF never use it.
            double apropriate = 0;

            // C# string switches compare exactly and case-sensitively. A layer name matching none
            // of these cases falls to default and gets a circle.
            switch (ll.Name)
            {
                // Uses the AA_ fields: AA_TIPO picks one of four symbols and AA_APRO supplies the
                // number passed to desenharDXF.
                case "ANC_ACESSORIOS":
                    {
                        string tipo_ponto = tmp.GetField("AA_TIPO").ToString();
                        // double.Parse uses the current culture and, by default, allows group
                        // separators. Under a culture with a comma decimal separator, "12.5" is
                        // therefore read as 125. Non-numeric text throws FormatException before
                        // any shape is added. The parse also happens before the type switch, so it
                        // runs even for a type with no symbol.
                        apropriate = double.Parse(tmp.GetField("AA_APRO").ToString());
                        switch (tipo_ponto)
                        {
                            case "Boia":
                                // The path is the application base directory plus a fixed file
                                // name. The DXF files are looked up beside the application, not in
                                // the current working directory.
                                path = AppDomain.CurrentDomain.BaseDirectory + "boia - L2.dxf";
                                // desenharDXF gets the copied point, the polygon, the file path
                                // and the parsed number, and its return value becomes the shape
                                // that is stored.
                                viza = desenharDXF(centroid, viza, path, apropriate);
                                break;
                            case "Colar de Amarra":
                                path = AppDomain.CurrentDomain.BaseDirectory + "colar de amarras - V02.dxf";
                                viza = desenharDXF(centroid, viza, path, apropriate);
                                break;
                            case "Conector Poliéster":
                                path = AppDomain.CurrentDomain.BaseDirectory + "conector poliéster.dxf";
                                viza = desenharDXF(centroid, viza, path, apropriate);
                                break;
                            case "Triplate":
                                path = AppDomain.CurrentDomain.BaseDirectory + "triplate.dxf";
                                viza = desenharDXF(centroid, viza, path, apropriate);
                                break;
                        }
                        // Runs for every AA_TIPO value, matched or not. An unlisted type adds the
                        // polygon exactly as CreateShape returned it.
                        newlayer.AddShape(viza);
                        SHP_newFileLayer.AddShape(viza);

                        // GetLastUid is called only after newlayer.AddShape(viza), so the key is
                        // read once viza is in newlayer. The value pairs the source OBJECTID with
                        // the type text, for example ("42", "Boia").
                        this.dicionario_anc_acessorios.Add(newlayer.GetLastUid(), new Tuple<string, string>(tmp.GetField("OBJECTID").ToString(), tipo_ponto));
                        break;
                    }
                // No _APRO field is read for this layer. Each of its three symbols is drawn with
                // 0.
                case "ANC_EVENTO":
                    {
                        string tipo_ponto = tmp.GetField("AE_TIPO").ToString();
                        switch (tipo_ponto)
                        {
                            case "Início de Ancoragem Soterrada":

                                path = AppDomain.CurrentDomain.BaseDirectory + "inicio ancoragem soterrada.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            case "Fim de Ancoragem Soterrada":
                                path = AppDomain.CurrentDomain.BaseDirectory + "fim ancoragem soterrada.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            case "TDP de Ancoragem":
                                path = AppDomain.CurrentDomain.BaseDirectory + "TDP de Ancoragem.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                        }
                        newlayer.AddShape(viza);
                        SHP_newFileLayer.AddShape(viza);
                        this.dicionario_anc_evento.Add(newlayer.GetLastUid(), new Tuple<string, string>(tmp.GetField("OBJECTID").ToString(), tipo_ponto));
                        break;
                    }
                // Same pattern as ANC_ACESSORIOS, using AF_TIPO for six possible symbols and
                // AF_APRO for the number.
                case "ANC_FIXACAO":
                    {
                        string tipo_ponto = tmp.GetField("AF_TIPO").ToString();
                        // Parsed before the type switch, so a malformed AF_APRO throws even when
                        // AF_TIPO matches none of the six cases.
                        apropriate = double.Parse(tmp.GetField("AF_APRO").ToString());

                        switch (tipo_ponto)
                        {
                            case "Âncora":
                                path = AppDomain.CurrentDomain.BaseDirectory + "ancora - O1.dxf";
                                viza = desenharDXF(centroid, viza, path, apropriate);
                                break;
                            case "Torpedo":
                                path = AppDomain.CurrentDomain.BaseDirectory + "torpedo - T2.dxf";
                                viza = desenharDXF(centroid, viza, path,apropriate);
                                break;
                            case "Estaca":
                                path = AppDomain.CurrentDomain.BaseDirectory + "estaca - E2.dxf";
                                viza = desenharDXF(centroid, viza, path, apropriate);
                                break;
                            case "Piggyback":
                                path = AppDomain.CurrentDomain.BaseDirectory + "piggyback - PB.dxf";
                                viza = desenharDXF(centroid, viza, path, apropriate);
                                break;
                            case "Poita":
                                path = AppDomain.CurrentDomain.BaseDirectory + "poita - J1.dxf";
                                viza = desenharDXF(centroid, viza, path, apropriate);
                                break;
                            case "Peso Morto":
                                path = AppDomain.CurrentDomain.BaseDirectory + "peso morto - V03.dxf";
                                viza = desenharDXF(centroid, viza, path, apropriate);
                                break;
                        }
                        newlayer.AddShape(viza);
                        SHP_newFileLayer.AddShape(viza);
                        this.dicionario_anc_fixacao.Add(newlayer.GetLastUid(), new Tuple<string, string>(tmp.GetField("OBJECTID").ToString(), tipo_ponto));
                        break;
                    }
                // Unlike the other branches, this one never records the shape in a dictionary.
                // apropriate is still 0 here because no field is
                // read.
                case "BOIA_ABASTECIMENTO":
                    {
                        // Every feature of this layer gets the same symbol, whatever its
                        // attributes.
                        path = AppDomain.CurrentDomain.BaseDirectory + "boias de abastecimento.dxf";
                        viza = desenharDXF(centroid, viza, path, apropriate);
                        newlayer.AddShape(viza);
                        SHP_newFileLayer.AddShape(viza);
                        break;
                    }

                // Uses FA_TIPO for six possible symbols and FA_APRO for the number passed to
                // desenharDXF. The dictionary entry stores OBJECTID and FA_TIPO.
                case "DUTO_ACESSORIO":
                    {
                        string tipo_ponto = tmp.GetField("FA_TIPO").ToString();
                        // Like the other _APRO reads, this uses current-culture double.Parse, so
                        // the decimal separator in the data must suit the running machine's
                        // culture.
                        apropriate = double.Parse(tmp.GetField("FA_APRO").ToString());
                        switch (tipo_ponto)
                        {
                            case "Anodo":
                                
                                path = AppDomain.CurrentDomain.BaseDirectory + "anodo.dxf";
                                viza = desenharDXF(centroid, viza, path, apropriate);
                                break;
                            case "Cabeça de Tração":
                                
                                
                                path = AppDomain.CurrentDomain.BaseDirectory + "cabeça de tração.dxf";
                                viza = desenharDXF(centroid, viza, path, apropriate);
                                break;
                            case "Calçamento":
                                
                                
                                path = AppDomain.CurrentDomain.BaseDirectory + "calçamento.dxf";
                                viza = desenharDXF(centroid, viza, path, apropriate);
                                break;
                            case "Dedo Chinês":
                                
                                
                                path = AppDomain.CurrentDomain.BaseDirectory + "Dedo Chinês.dxf";
                                viza = desenharDXF(centroid, viza, path, apropriate);
                                break;
                            case "Manta de Concreto":
                                
                                
                                path = AppDomain.CurrentDomain.BaseDirectory + "manta de concreto.dxf";
                                viza = desenharDXF(centroid, viza, path, apropriate);
                                break;
                            case "Uraduct":
                               
                                
                                path = AppDomain.CurrentDomain.BaseDirectory + "uraduct - V04.dxf";
                                viza = desenharDXF(centroid, viza, path, apropriate);
                                break;

                        }
                        newlayer.AddShape(viza);
                        SHP_newFileLayer.AddShape(viza);
                        this.dicionario_duto_acessorio.Add(newlayer.GetLastUid(), new Tuple<string, string>(tmp.GetField("OBJECTID").ToString(), tipo_ponto));
                        break;
                    }
                // Uses FC_TIPO for eight possible symbols and FC_APRO for the number. Several
                // connection types share the same drawing path, each with its own file.
                case "DUTO_CONEXAO":
                    {
                        string tipo_ponto = tmp.GetField("FC_TIPO").ToString();
                        apropriate = double.Parse(tmp.GetField("FC_APRO").ToString());

                        switch (tipo_ponto)
                        {
                            case "Caixa de Emenda":
                                
                                path = AppDomain.CurrentDomain.BaseDirectory + "caixa de emenda - D1.dxf";
                                viza = desenharDXF(centroid, viza, path, apropriate);
                                break;
                            case "Caixa de Junção":
                                path = AppDomain.CurrentDomain.BaseDirectory + "caixa de junção - E1.dxf";
                                viza = desenharDXF(centroid, viza, path, apropriate);
                                break;
                            case "Caixa Terminal":
                                
                                path = AppDomain.CurrentDomain.BaseDirectory + "caixa terminal.dxf";
                                viza = desenharDXF(centroid, viza, path, apropriate);
                                break;
                            case "Conector Flexível":
                                
                                path = AppDomain.CurrentDomain.BaseDirectory + "conector flexível.dxf";
                                viza = desenharDXF(centroid, viza, path, apropriate);
                                break;
                            case "Conector Rígido":
                                
                                path = AppDomain.CurrentDomain.BaseDirectory + "conector rigido.dxf";
                                viza = desenharDXF(centroid, viza, path, apropriate);
                                break;
                            case "Conector T":
                                
                                path = AppDomain.CurrentDomain.BaseDirectory + "conector T.dxf";
                                viza = desenharDXF(centroid, viza, path, apropriate);
                                break;
                            case "Derivação Y":
                                
                                path = AppDomain.CurrentDomain.BaseDirectory + "Derivação Y.dxf";
                                viza = desenharDXF(centroid, viza, path, apropriate);
                                break;
                            case "Flange":
                                
                                path = AppDomain.CurrentDomain.BaseDirectory + "flange.dxf";
                                viza = desenharDXF(centroid, viza, path, apropriate);
                                break;
                            
                        }
                        newlayer.AddShape(viza);
                        SHP_newFileLayer.AddShape(viza);
                        this.dicionario_duto_conexao.Add(newlayer.GetLastUid(), new Tuple<string, string>(tmp.GetField("OBJECTID").ToString(), tipo_ponto));
                        break;
                    }
                // Reads the type from FC_TIPO, the same field name used by DUTO_CONEXAO. No number
                // is read, so both symbols are drawn with 0.
                case "DUTO_CRUZAMENTO":
                    {
                        string tipo_ponto = tmp.GetField("FC_TIPO").ToString();
                        switch (tipo_ponto)
                        {
                            case "Cruzamento de Flexível":
                                
                                path = AppDomain.CurrentDomain.BaseDirectory + "cruzamento de flexível - A6.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            case "Cruzamento de Rígido":
                                
                               
                                    // Despite its indentation, this assignment belongs to the
                                    // "Cruzamento de Rígido" case like the lines around it.
                                    path = AppDomain.CurrentDomain.BaseDirectory + "cruzamento de rígido - R6.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            
                        }
                        newlayer.AddShape(viza);
                        SHP_newFileLayer.AddShape(viza);
                        this.dicionario_duto_cruzamento.Add(newlayer.GetLastUid(), new Tuple<string, string>(tmp.GetField("OBJECTID").ToString(), tipo_ponto));
                        break;
                    }
                // Twelve type values, all drawn with 0. Start and end events (Início and Fim) each
                // have their own file rather than one shared symbol.
                case "DUTO_EVENTO":
                    {
                        string tipo_ponto = tmp.GetField("FE_TIPO").ToString();
                        switch (tipo_ponto)
                        {
                            case "TDP de Flexível":
                               
                                path = AppDomain.CurrentDomain.BaseDirectory + "TDP de flexível - A5.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            case "TDP de Umbilical":
                               
                                
                                    path = AppDomain.CurrentDomain.BaseDirectory + "TDP de umbilical - B1.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            case "Loop":
                                
                                path = AppDomain.CurrentDomain.BaseDirectory + "Loop - A10.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            case "Evento no Duto":
                                path = AppDomain.CurrentDomain.BaseDirectory + "evento no duto.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            case "Início de Avaria":
                                path = AppDomain.CurrentDomain.BaseDirectory + "início de avaria - A3.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            case "Fim de Avaria":
                                path = AppDomain.CurrentDomain.BaseDirectory + "fim de avaria - A4.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            case "Início de Duto em Balanço":
                                
                                path = AppDomain.CurrentDomain.BaseDirectory + "Início de duto em balanço - R3.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            case "Fim de Duto em Balanço":
                                
                                path = AppDomain.CurrentDomain.BaseDirectory + "fim de duto em balanço - R4.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            case "Início de Duto Soterrado":
                                
                                path = AppDomain.CurrentDomain.BaseDirectory + "Início de Duto Soterrado - A1.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            case "Fim de Duto Soterrado":
                                
                                path = AppDomain.CurrentDomain.BaseDirectory + "Fim de duto soterrado - A2.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            case "Início de Trincheira":
                                
                                path = AppDomain.CurrentDomain.BaseDirectory + "Início de Trincheira.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            case "Fim de Trincheira":
                                
                                path = AppDomain.CurrentDomain.BaseDirectory + "fim de trincheira.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;

                        }
                        newlayer.AddShape(viza);
                        SHP_newFileLayer.AddShape(viza);
                        this.dicionario_duto_evento.Add(newlayer.GetLastUid(), new Tuple<string, string>(tmp.GetField("OBJECTID").ToString(), tipo_ponto));
                        break;
                    }
                // Uses EV_TIPO for three possible symbols and EV_APRO for the number, parsed
                // before the switch.
                case "EQ_OUTROS":
                    {
                        string tipo_ponto = tmp.GetField("EV_TIPO").ToString();
                        apropriate = double.Parse(tmp.GetField("EV_APRO").ToString());
                        switch (tipo_ponto)
                        {
                            case "Outros Equipamentos":
                                
                                path = AppDomain.CurrentDomain.BaseDirectory + "Outros equipamentos - pontos.dxf";
                                viza = desenharDXF(centroid, viza, path, apropriate);
                                break;
                            case "Skid":
                                
                                
                                    path = AppDomain.CurrentDomain.BaseDirectory + "skid - V06.dxf";
                                viza = desenharDXF(centroid, viza, path, apropriate);
                                break;
                            case "Válvula":
                                
                                
                                    path = AppDomain.CurrentDomain.BaseDirectory + "valvula - F1.dxf";
                                viza = desenharDXF(centroid, viza, path, apropriate);
                                break;


                            
                        }
                        newlayer.AddShape(viza);
                        SHP_newFileLayer.AddShape(viza);
                        this.dicionario_eq_outros.Add(newlayer.GetLastUid(), new Tuple<string, string>(tmp.GetField("OBJECTID").ToString(), tipo_ponto));
                        break;
                    }
                // Reads OP_TIPO and draws each of its three symbols with 0.
                case "OBSTACULO_PONTUAL":
                    {
                        string tipo_ponto = tmp.GetField("OP_TIPO").ToString();
                        switch (tipo_ponto)
                        {
                            case "Sucata":
                                
                                path = AppDomain.CurrentDomain.BaseDirectory + "sucata.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            case "Obstáculo":
                                
                                path = AppDomain.CurrentDomain.BaseDirectory + "obstáculo - G2.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            case "Naufragado":
                                
                                path = AppDomain.CurrentDomain.BaseDirectory + "naufrágio - G3.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;

                        }
                        newlayer.AddShape(viza);
                        SHP_newFileLayer.AddShape(viza);
                        this.dicionario_obstaculo_pontual.Add(newlayer.GetLastUid(), new Tuple<string, string>(tmp.GetField("OBJECTID").ToString(), tipo_ponto));
                        break;
                    }
                // Three attributes are read, but only PO_RCPOC selects the symbol. PO_CDPOC and
                // PO_SGPOC are what the dictionary stores, in place of the OBJECTID/type pair used
                // by the other branches.
                case "POCOS":
                    {
                        string tipo_ponto = tmp.GetField("PO_CDPOC").ToString();
                        string tipo_ponto_sigla = tmp.GetField("PO_SGPOC").ToString();
                        string tipo_ponto_recursos = tmp.GetField("PO_RCPOC").ToString();

                        // Many values share one file. Every "ABANDONADO POR ..." value maps to
                        // ABANDONADO.dxf. The DESCOBRIDOR, PRODUTOR COMERCIAL and EXTENSAO
                        // variants share one file per fluid combination. For example, "EXTENSAO
                        // PRODUTOR DE GAS" and "PRODUTOR COMERCIAL DE GAS" both draw "DESCOBRIDOR
                        // E PRODUTOR DE GAS.dxf".
                        switch(tipo_ponto_recursos)
                        {
                            case "ABANDONADO POR ACIDENTE MECANICO":
                            case "ABANDONADO POR BLOW-OUT":
                            case "ABANDONADO POR IMPOSSIBILIDADE DE AVALIACAO":
                            case "ABANDONADO POR OBJETIVO FORA DE PREVISAO":
                            case "ABANDONADO POR OBJETIVO/ALVO NAO ATINGIDO":
                            case "ABANDONADO POR OUTRAS RAZOES":
                            case "ABANDONADO POR PERDA DE CIRCULACAO":
                                path = AppDomain.CurrentDomain.BaseDirectory + "ABANDONADO.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            case "DESCOBRIDOR DE CAMPO COM GAS":
                            case "DESCOBRIDOR DE NOVA JAZIDA COM GAS":
                            case "PRODUTOR COMERCIAL DE GAS":
                            case "EXTENSAO PRODUTOR DE GAS":
                                path = AppDomain.CurrentDomain.BaseDirectory + "DESCOBRIDOR E PRODUTOR DE GAS.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            case "DESCOBRIDOR DE CAMPO COM GAS E CONDENSADO":
                            case "PRODUTOR COMERCIAL DE GAS E CONDENSADO":
                            case "DESCOBRIDOR DE NOVA JAZIDA COM GAS E CONDENSADO":
                            case "EXTENSAO PRODUTOR DE GAS E CONDENSADO":
                                path = AppDomain.CurrentDomain.BaseDirectory + "DESCOBRIDOR E PRODUTOR DE GAS E CONDENSADO.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            case "EXTENSAO PRODUTOR DE OLEO":
                            case "DESCOBRIDOR DE CAMPO COM OLEO":
                            case "PRODUTOR COMERCIAL DE OLEO":
                            case "DESCOBRIDOR DE NOVA JAZIDA COM OLEO":
                                path = AppDomain.CurrentDomain.BaseDirectory + "DESCOBRIDOR E PRODUTOR DE OLEO.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            case "PRODUTOR COMERCIAL DE OLEO E GAS":
                            case "DESCOBRIDOR DE NOVA JAZIDA COM OLEO E GAS":
                            case "DESCOBRIDOR DE CAMPO COM OLEO E GAS":
                            case "EXTENSAO PRODUTOR DE OLEO E GAS":
                                path = AppDomain.CurrentDomain.BaseDirectory + "DESCOBRIDOR E PRODUTOR DE OLEO E GAS.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            case "EXTENSAO PRODUTOR DE OLEO, GAS E CONDENSADO":
                            case "DESCOBRIDOR DE CAMPO COM OLEO, GAS E CONDENSADO":
                            case "PRODUTOR COMERCIAL DE OLEO, GAS E CONDENSADO":
                            case "DESCOBRIDOR DE NOVA JAZIDA COM OLEO, GAS E CONDENSADO":
                                path = AppDomain.CurrentDomain.BaseDirectory + "DESCOBRIDOR E PRODUTOR DE OLEO, GAS E CONDENSADO.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            case "ESPECIAL - EXPERIMENTAL":
                            case "ESPECIAL - CONTROLE DE BLOW-OUT":
                            case "ESPECIAL - DESCARTE DE AGUA":
                            case "ESPECIAL - PESQUISA MINERAL":
                            case "ESPECIAL - PRODUTOR DE AGUA":
                            case "ESPECIAL - OBSERVACAO":
                            case "ESPECIAL - OUTROS":
                                path = AppDomain.CurrentDomain.BaseDirectory + "ESPECIAL.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            // An empty PO_RCPOC is treated like INDEFINIDO and gets that symbol,
                            // so a blank value still produces a DXF symbol rather than the bare
                            // polygon.
                            case "INDEFINIDO":
                            case "":
                                path = AppDomain.CurrentDomain.BaseDirectory + "INDEFINIDO.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            case "INJETOR - AGUA":
                                path = AppDomain.CurrentDomain.BaseDirectory + "INJETOR - AGUA.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            case "INJETOR - GAS":
                                path = AppDomain.CurrentDomain.BaseDirectory + "INJETOR - GAS.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            // Three injector kinds without a file of their own share the INJETOR -
                            // OUTROS symbol.
                            case "INJETOR - AGUA ADITIVADA":
                            case "INJETOR - CO2":
                            case "INJETOR - VAPOR":
                                path = AppDomain.CurrentDomain.BaseDirectory + "INJETOR - OUTROS.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            case "PORTADOR DE GAS":
                                path = AppDomain.CurrentDomain.BaseDirectory + "PORTADOR DE GAS.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            case "PORTADOR DE GAS E CONDENSADO":
                                path = AppDomain.CurrentDomain.BaseDirectory + "PORTADOR DE GAS E CONDENSADO.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            case "PORTADOR DE OLEO":
                                path = AppDomain.CurrentDomain.BaseDirectory + "PORTADOR DE OLEO.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            case "PORTADOR DE OLEO E GAS":
                                path = AppDomain.CurrentDomain.BaseDirectory + "PORTADOR DE OLEO E GAS.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            case "PORTADOR DE OLEO, GAS E CONDENSADO":
                                path = AppDomain.CurrentDomain.BaseDirectory + "PORTADOR DE OLEO, GAS E CONDENSADO.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            case "PRODUTOR SUBCOMERCIAL DE GAS":
                                path = AppDomain.CurrentDomain.BaseDirectory + "PRODUTOR SUBCOMERCIAL DE GAS.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            case "PRODUTOR SUBCOMERCIAL DE GAS E CONDENSADO":
                                path = AppDomain.CurrentDomain.BaseDirectory + "PRODUTOR SUBCOMERCIAL DE GAS E CONDENSADO.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            case "PRODUTOR SUBCOMERCIAL DE OLEO":
                                path = AppDomain.CurrentDomain.BaseDirectory + "PRODUTOR SUBCOMERCIAL DE OLEO.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            case "PRODUTOR SUBCOMERCIAL DE OLEO E GAS":
                                path = AppDomain.CurrentDomain.BaseDirectory + "PRODUTOR SUBCOMERCIAL DE OLEO E GAS.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            // This value and the next get a circle from desenharCirculo instead of
                            // a DXF symbol.
                            case "PRODUTOR SUBCOMERCIAL DE OLEO, GAS E CONDENSADO":
                                viza = desenharCirculo(centroid, viza);
                                break;
                            case "SECO COM INDICIOS DE GAS E CONDENSADO":
                                viza = desenharCirculo(centroid, viza);
                                break;
                            case "SECO COM INDICIOS DE OLEO":
                                path = AppDomain.CurrentDomain.BaseDirectory + "SECO COM INDICIOS DE OLEO.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            // SECO COM INDICIOS DE GAS has no file of its own and shares the
                            // oil-and-gas symbol.
                            case "SECO COM INDICIOS DE GAS":
                            case "SECO COM INDICIOS DE OLEO E GAS":
                                path = AppDomain.CurrentDomain.BaseDirectory + "SECO COM INDICIOS DE OLEO E GAS.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            case "SECO COM INDICIOS DE OLEO, GAS E CONDENSADO":
                                path = AppDomain.CurrentDomain.BaseDirectory + "SECO COM INDICIOS DE OLEO, GAS E CONDENSADO.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            case "SECO SEM INDICIOS DE PETROLEO":
                                path = AppDomain.CurrentDomain.BaseDirectory + "SECO SEM INDICIOS DE PETROLEO.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                        }

                        newlayer.AddShape(viza);
                        SHP_newFileLayer.AddShape(viza);
                        // Tuple.Create with two strings yields the same Tuple<string, string> type
                        // as the other branches. Here it holds (PO_CDPOC, PO_SGPOC), for example
                        // (code, acronym), instead of (OBJECTID, type).
                        this.dicionario_pocos.Add(newlayer.GetLastUid(), Tuple.Create(tipo_ponto, tipo_ponto_sigla));
                        break;
                    }
                // Reads PS_TIPO and draws either of its two symbols with 0.
                case "POCOS_SINALIZACAO":
                    {
                        string tipo_ponto = tmp.GetField("PS_TIPO").ToString();

                        switch (tipo_ponto)
                        {
                            case "Sinalização":
                                path = AppDomain.CurrentDomain.BaseDirectory + "SINALIZAÇÃO.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                            case "Base Torpedo":
                                path = AppDomain.CurrentDomain.BaseDirectory + "BASE TORPEDO.dxf";
                                viza = desenharDXF(centroid, viza, path, 0);
                                break;
                        }
                        newlayer.AddShape(viza);
                        SHP_newFileLayer.AddShape(viza);
                        this.dicionario_pocos_sinalizacao.Add(newlayer.GetLastUid(), new Tuple<string, string>(tmp.GetField("OBJECTID").ToString(), tipo_ponto));
                        break;
                    }
                // Every port gets a circle at the copied point and is added to both layers, with
                // no dictionary entry.
                case "PORTOS":
                    {
                        viza = desenharCirculo(centroid, viza);
                     
                        newlayer.AddShape(viza);
                        SHP_newFileLayer.AddShape(viza);
                        break;
                    }
                // Airport features produce nothing. The polygon created above is never added to
                // either layer, and no dictionary is touched.
                case "AEROPORTOS":
                    {
                        break;
                    }
                // Any other layer name gets a circle at the copied point and is added to both
                // layers, with no dictionary entry.
                default:
                    {
                        viza = desenharCirculo(centroid, viza);
                        newlayer.AddShape(viza);
                        SHP_newFileLayer.AddShape(viza);
                        break;
                    }
            }
        }
    }
}
