namespace VELVATEC.Roadsoft.Core.Translation {
    using System;
    
    
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class LocalizedStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LocalizedStrings() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VELVATEC.Roadsoft.Core.Translation.LocalizedStrings", typeof(LocalizedStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Parcourir.
        /// </summary>
        internal static string Browse {
            get {
                return ResourceManager.GetString("Browse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Parcourir LDC Export File.
        /// </summary>
        internal static string BrowseForLDCExport {
            get {
                return ResourceManager.GetString("BrowseForLDCExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Parcourir Roadsoft Compressed Export File.
        /// </summary>
        internal static string BrowseForRoadsoftExport {
            get {
                return ResourceManager.GetString("BrowseForRoadsoftExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Annuler.
        /// </summary>
        internal static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ponceau.
        /// </summary>
        internal static string Culvert {
            get {
                return ResourceManager.GetString("Culvert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Entrée.
        /// </summary>
        internal static string Driveway {
            get {
                return ResourceManager.GetString("Driveway", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à File not found.
        /// </summary>
        internal static string FileNotFound {
            get {
                return ResourceManager.GetString("FileNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Glissière de Sécurité.
        /// </summary>
        internal static string Guardrail {
            get {
                return ResourceManager.GetString("Guardrail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Importer.
        /// </summary>
        internal static string Import {
            get {
                return ResourceManager.GetString("Import", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Importer les Données LDC.
        /// </summary>
        internal static string ImportDataFromLDC {
            get {
                return ResourceManager.GetString("ImportDataFromLDC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Importer les Données Roadsoft.
        /// </summary>
        internal static string ImportRoadsoftData {
            get {
                return ResourceManager.GetString("ImportRoadsoftData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Importer la Selection.
        /// </summary>
        internal static string ImportSelectedFile {
            get {
                return ResourceManager.GetString("ImportSelectedFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Intersection.
        /// </summary>
        internal static string Intersection {
            get {
                return ResourceManager.GetString("Intersection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Segments d&apos;inventaire.
        /// </summary>
        internal static string InventorySegments {
            get {
                return ResourceManager.GetString("InventorySegments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à LDC Export.
        /// </summary>
        internal static string LDCExport {
            get {
                return ResourceManager.GetString("LDCExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Marquage de Chaussée Linéaire.
        /// </summary>
        internal static string LinearPavementMarking {
            get {
                return ResourceManager.GetString("LinearPavementMarking", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Liste de fichiers Roadsoft exportés récemment.
        /// </summary>
        internal static string ListOfRecentRSExportFiles {
            get {
                return ResourceManager.GetString("ListOfRecentRSExportFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Legendes de Map et Filters.
        /// </summary>
        internal static string MapLegendsAndFilters {
            get {
                return ResourceManager.GetString("MapLegendsAndFilters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Marquage de Chaussée Ponctuel.
        /// </summary>
        internal static string PointPavementMarking {
            get {
                return ResourceManager.GetString("PointPavementMarking", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Segment de Surface d&apos;évaluation.
        /// </summary>
        internal static string RatingSurfaceSegments {
            get {
                return ResourceManager.GetString("RatingSurfaceSegments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fichier importé récent:.
        /// </summary>
        internal static string RecentImportedFile {
            get {
                return ResourceManager.GetString("RecentImportedFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Dossier d&apos;importation récente.
        /// </summary>
        internal static string RecentImportFolders {
            get {
                return ResourceManager.GetString("RecentImportFolders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Supprimer des importations récentes.
        /// </summary>
        internal static string RemoveFromRecentImports {
            get {
                return ResourceManager.GetString("RemoveFromRecentImports", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Roadsoft Compressé Export.
        /// </summary>
        internal static string RoadsoftCompressedExport {
            get {
                return ResourceManager.GetString("RoadsoftCompressedExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Roadsoft Export.
        /// </summary>
        internal static string RoadsoftExport {
            get {
                return ResourceManager.GetString("RoadsoftExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Select All.
        /// </summary>
        internal static string SelectAll {
            get {
                return ResourceManager.GetString("SelectAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Selecter les données:.
        /// </summary>
        internal static string SelectDataType {
            get {
                return ResourceManager.GetString("SelectDataType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Selection Types de Données à Importer.
        /// </summary>
        internal static string SelectDateTypeToImport {
            get {
                return ResourceManager.GetString("SelectDateTypeToImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le Fichier Selecter N&apos;a Pas Ete Trouver..
        /// </summary>
        internal static string SelectedFileNotFound {
            get {
                return ResourceManager.GetString("SelectedFileNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Desélectionner Tout.
        /// </summary>
        internal static string SelectNone {
            get {
                return ResourceManager.GetString("SelectNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sidewalk.
        /// </summary>
        internal static string Sidewalk {
            get {
                return ResourceManager.GetString("Sidewalk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Enseigne.
        /// </summary>
        internal static string Sign {
            get {
                return ResourceManager.GetString("Sign", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Veuillez Selecter le Type de Données à Importer.
        /// </summary>
        internal static string YouHaveToSelectImportDataType {
            get {
                return ResourceManager.GetString("YouHaveToSelectImportDataType", resourceCulture);
            }
        }
    }
}
