/*
 * Maps 169 identifiers to fixed string values and exposes them from DRAROVEL_ColorRampNames at two
 * levels: internal compile-time constants and Get methods for code inside the assembly, and static
 * getter-only properties for all other callers. A public read runs from the property to its Get
 * method to its constant, and nothing is computed, cached or checked along the way. No member
 * needs another to be called first, and none writes anything. Each value equals its identifier,
 * except that an underscore in the identifier becomes a hyphen in the string.
 */
using System;
namespace LorlaRel.RENNORIX
 {
  /// <summary>
  /// Holds no instance state: every member is static, so an instance, including
  /// default(DRAROVEL_ColorRampNames), carries nothing and any copy of it is equivalent. Use the type
  /// name to reach the members, never a variable of this type. Each name appears three times: as an
  /// internal constant, as an internal Get method returning that constant, and as a public property
  /// calling the method. Adding or renaming a ramp means touching all three lists, or the public
  /// surface and the constants drift apart.
  /// </summary>
  public struct DRAROVEL_ColorRampNames
  {
     /// <summary>
     /// As const fields, these values are fixed when the code is compiled and copied into every
     /// place in the assembly that names them. That lets internal code use them where C# demands a
     /// constant, such as switch case labels, attribute arguments and optional parameter defaults.
     /// The public properties further down cannot serve there. Because the fields are internal,
     /// code outside this assembly cannot see them, except in an assembly granted access as a
     /// friend.
     /// </summary>
     internal const string NameAccent   = "Accent";
     /// <summary>
     /// Every value in this list is a distinct, non-null literal. The identifiers must differ for
     /// the code to compile, and each value is built from its identifier by the same rule, so no
     /// two entries can share a string. That holds only while the rule is kept. A new entry whose
     /// text repeats an existing value would make two names return the same string.
     /// </summary>
     internal const string NameArctic   = "Arctic";
     internal const string NameAspect   = "Aspect";
     internal const string NameAutumn   = "Autumn";
     /// <summary>
     /// The list is mostly alphabetical but not strictly: BlackWhite comes before the Bathymetry
     /// entries here. Nothing in the struct reads these members by position, and C# gives member
     /// order no meaning for constants. Entries can therefore be inserted or moved without changing
     /// any value.
     /// </summary>
     internal const string NameBlackWhite   = "BlackWhite";
     /// <summary>
     /// A trailing digit is part of the string itself: Bathymetry1 yields "Bathymetry1", not
     /// "Bathymetry" with a separate index. The 1 and 2 variants are unrelated values as far as
     /// this code is concerned, and neither falls back to the other.
     /// </summary>
     internal const string NameBathymetry1   = "Bathymetry1";
     internal const string NameBathymetry2   = "Bathymetry2";
     /// <summary>
     /// BathymetryWarm is a third, separate string beside the two numbered Bathymetry entries.
     /// Nothing here groups them, so code holding one of these strings cannot reach its siblings
     /// through this struct.
     /// </summary>
     internal const string NameBathymetryWarm   = "BathymetryWarm";
     internal const string NameBlueGreen   = "BlueGreen";
     internal const string NameBluePurple   = "BluePurple";
     internal const string NameBlueRed   = "BlueRed";
     /// <summary>
     /// Blues1 and Blues2, like Greens1 and Greens2 further down, keep the plural form and the
     /// digit in the value. "Blues1" is the exact text returned, so a comparison against "Blue1" or
     /// "Blues" will not match it.
     /// </summary>
     internal const string NameBlues1   = "Blues1";
     internal const string NameBlues2   = "Blues2";
     internal const string NameBlueSteel   = "BlueSteel";
     internal const string NameBrownBlue   = "BrownBlue";
     internal const string NameBrownGreen   = "BrownGreen";
     internal const string NameBrownYellow   = "BrownYellow";
     internal const string NameCarnival   = "Carnival";
     /// <summary>
     /// From this entry to CBF-OkabeIto the identifiers carry an underscore where the value has a
     /// hyphen, because a C# identifier cannot contain a hyphen. For example, NameCBF_Bright holds
     /// "CBF-Bright". nameof(CBF_Bright) would give "CBF_Bright", which is not the value, so code
     /// that derives the string from the identifier text gets the wrong result for this group.
     /// </summary>
     internal const string NameCBF_Bright   = "CBF-Bright";
     internal const string NameCBF_Dark   = "CBF-Dark";
     /// <summary>
     /// The three Deuteranopia entries differ only in their trailing number, 8, 12 or 15, and that
     /// number is part of each string. Adding another count means adding a new constant, method and
     /// property, not passing a number anywhere.
     /// </summary>
     internal const string NameCBF_Deuteranopia8   = "CBF-Deuteranopia8";
     internal const string NameCBF_Deuteranopia12   = "CBF-Deuteranopia12";
     internal const string NameCBF_Deuteranopia15   = "CBF-Deuteranopia15";
     internal const string NameCBF_HighContrast   = "CBF-HighContrast";
     internal const string NameCBF_IBM   = "CBF-IBM";
     internal const string NameCBF_Incandescent   = "CBF-Incandescent";
     internal const string NameCBF_Iridescent   = "CBF-Iridescent";
     internal const string NameCBF_LandCover   = "CBF-LandCover";
     internal const string NameCBF_Light   = "CBF-Light";
     internal const string NameCBF_MediumContrast   = "CBF-MediumContrast";
     internal const string NameCBF_Muted   = "CBF-Muted";
     internal const string NameCBF_Pale   = "CBF-Pale";
     /// <summary>
     /// RainbowDiscrete14 and RainbowDiscrete29, like Deuteranopia, keep their count in the value
     /// after the hyphenated prefix. So NameCBF_RainbowDiscrete29 is the literal
     /// "CBF-RainbowDiscrete29".
     /// </summary>
     internal const string NameCBF_RainbowDiscrete14   = "CBF-RainbowDiscrete14";
     internal const string NameCBF_RainbowDiscrete29   = "CBF-RainbowDiscrete29";
     internal const string NameCBF_RainbowSmooth   = "CBF-RainbowSmooth";
     /// <summary>
     /// "CBF-Sunset" and the later "Sunset" are two different strings. The prefix keeps them apart,
     /// so an equality check on one never matches the other. The same holds for "CBF-Dark" against
     /// "Dark" and "CBF-Light" against the unprefixed names.
     /// </summary>
     internal const string NameCBF_Sunset   = "CBF-Sunset";
     internal const string NameCBF_Vibrant   = "CBF-Vibrant";
     /// <summary>
     /// This entry sits after CBF-Vibrant, out of alphabetical order inside its group. Order does
     /// not affect the value, and the hyphen rule still applies: NameCBF_OkabeIto is
     /// "CBF-OkabeIto".
     /// </summary>
     internal const string NameCBF_OkabeIto   = "CBF-OkabeIto";
     internal const string NameChromaDepth   = "ChromaDepth";
     internal const string NameCividis   = "Cividis";
     internal const string NameCold   = "Cold";
     internal const string NameCopper   = "Copper";
     internal const string NameCoolWarm   = "CoolWarm";
     internal const string NameCottonCandy   = "CottonCandy";
     internal const string NameCubehelix   = "Cubehelix";
     internal const string NameCurrentDir   = "CurrentDir";
     internal const string NameCurrentVelocity   = "CurrentVelocity";
     internal const string NameCurvature   = "Curvature";
     internal const string NameDark   = "Dark";
     /// <summary>
     /// Capitalisation is copied exactly into the value, so DEMPrint yields "DEMPrint" with three
     /// leading capitals. An ordinal comparison against any other casing, such as "DemPrint", is
     /// false, so callers must use the text exactly as it appears here.
     /// </summary>
     internal const string NameDEMPrint   = "DEMPrint";
     internal const string NameDEMScreen   = "DEMScreen";
     internal const string NameDesert   = "Desert";
     internal const string NameDesertification   = "Desertification";
     internal const string NameDirt   = "Dirt";
     internal const string NameDireActive   = "DireActive";
     internal const string NameDryWet   = "DryWet";
     internal const string NameEarth   = "Earth";
     internal const string NameElevation1   = "Elevation1";
     internal const string NameElevation2   = "Elevation2";
     internal const string NameElevation3   = "Elevation3";
     internal const string NameElevationDark   = "ElevationDark";
     internal const string NameEqualMixed   = "EqualMixed";
     internal const string NameExploration   = "Exploration";
     internal const string NameFlag   = "Flag";
     internal const string NameForecast   = "Forecast";
     internal const string NameForest   = "Forest";
     internal const string NameGeology   = "Geology";
     internal const string NameGlobalWarming   = "GlobalWarming";
     internal const string NameGlobe   = "Globe";
     internal const string NameGravity1   = "Gravity1";
     internal const string NameGravity2   = "Gravity2";
     internal const string NameGreenBlue   = "GreenBlue";
     internal const string NameGreens1   = "Greens1";
     internal const string NameGreens2   = "Greens2";
     internal const string NameGreys   = "Greys";
     /// <summary>
     /// This entry follows Greys rather than preceding it. As with the other out-of-order names,
     /// nothing depends on position and the value is the identifier text unchanged.
     /// </summary>
     internal const string NameGnuplot   = "Gnuplot";
     internal const string NameHeat   = "Heat";
     internal const string NameHighPoints1   = "HighPoints1";
     internal const string NameHighPoints2   = "HighPoints2";
     internal const string NameHot   = "Hot";
     internal const string NameHumidity   = "Humidity";
     internal const string NameIce1   = "Ice1";
     internal const string NameIce2   = "Ice2";
     /// <summary>
     /// The value is "Icefire" with a lower-case f, unlike the capitalised word joins in names such
     /// as CoolWarm. It is returned exactly as written, so a case-sensitive check against "IceFire"
     /// fails.
     /// </summary>
     internal const string NameIcefire   = "Icefire";
     internal const string NameInferno   = "Inferno";
     internal const string NameJet   = "Jet";
     internal const string NameLand1   = "Land1";
     internal const string NameLand2   = "Land2";
     /// <summary>
     /// LandEurope, LandAmerica and LandArid are three separate strings with no shared structure
     /// beyond the "Land" start. Land1 and Land2 above are likewise unrelated values; nothing here
     /// treats them as a family.
     /// </summary>
     internal const string NameLandEurope   = "LandEurope";
     internal const string NameLandAmerica   = "LandAmerica";
     internal const string NameLandArid   = "LandArid";
     internal const string NameLandSea   = "LandSea";
     internal const string NameMagma   = "Magma";
     internal const string NameMako   = "Mako";
     internal const string NameOcean1   = "Ocean1";
     internal const string NameOcean2   = "Ocean2";
     internal const string NameOrangePurple   = "OrangePurple";
     internal const string NameOrangeRed   = "OrangeRed";
     internal const string NameOranges   = "Oranges";
     internal const string NamePastel1   = "Pastel1";
     internal const string NamePastel2   = "Pastel2";
     internal const string NamePastel3   = "Pastel3";
     internal const string NamePastel4   = "Pastel4";
     internal const string NamePaired   = "Paired";
     internal const string NamePink   = "Pink";
     /// <summary>
     /// Plasma sits between Pink and PinkGreen, breaking alphabetical order. That is harmless here,
     /// since no member reads another by position.
     /// </summary>
     internal const string NamePlasma   = "Plasma";
     internal const string NamePinkGreen   = "PinkGreen";
     internal const string NamePrism   = "Prism";
     internal const string NamePurpleBlue   = "PurpleBlue";
     internal const string NamePurpleBlueGreen   = "PurpleBlueGreen";
     internal const string NamePurpleGreen1   = "PurpleGreen1";
     internal const string NamePurpleGreen2   = "PurpleGreen2";
     internal const string NamePurpleRed   = "PurpleRed";
     internal const string NamePurples   = "Purples";
     internal const string NameRainbow1   = "Rainbow1";
     internal const string NameRainbow2   = "Rainbow2";
     internal const string NameRainbow3   = "Rainbow3";
     internal const string NameRainbow4   = "Rainbow4";
     internal const string NameRainbow5   = "Rainbow5";
     internal const string NameRainbowLight   = "RainbowLight";
     internal const string NameRainbowPastel   = "RainbowPastel";
     internal const string NameRedBlue   = "RedBlue";
     internal const string NameRedGray   = "RedGray";
     internal const string NameRedPurple   = "RedPurple";
     internal const string NameRedYellowBlue   = "RedYellowBlue";
     internal const string NameRedYellowGreen   = "RedYellowGreen";
     internal const string NameRedHot   = "RedHot";
     internal const string NameReds   = "Reds";
     internal const string NameRocket   = "Rocket";
     internal const string NameSea   = "Sea";
     /// <summary>
     /// "Sealand" has a lower-case l and is a different string from the later-listed "LandSea" and
     /// from "Sea". None of the three is an alias for another, and swapping one for another changes
     /// which value callers receive.
     /// </summary>
     internal const string NameSealand   = "Sealand";
     internal const string NameSeismic   = "Seismic";
     internal const string NameSet1   = "Set1";
     internal const string NameSet2   = "Set2";
     internal const string NameSet3   = "Set3";
     internal const string NameSoil   = "Soil";
     internal const string NameSpectral   = "Spectral";
     internal const string NameSpice   = "Spice";
     internal const string NameSpring   = "Spring";
     internal const string NameStern   = "Stern";
     internal const string NameSummer   = "Summer";
     internal const string NameSunset   = "Sunset";
     /// <summary>
     /// Tab20, Tab20b and Tab20c differ only by a lower-case suffix letter, which is part of each
     /// value. So NameTab20b is "Tab20b", and a comparison against "Tab20B" does not match it.
     /// </summary>
     internal const string NameTab10   = "Tab10";
     internal const string NameTab20   = "Tab20";
     internal const string NameTab20b   = "Tab20b";
     internal const string NameTab20c   = "Tab20c";
     internal const string NameTemperature   = "Temperature";
     internal const string NameTerrain   = "Terrain";
     internal const string NameTopo1   = "Topo1";
     internal const string NameTopo2   = "Topo2";
     internal const string NameTurbo   = "Turbo";
     internal const string NameTwilight   = "Twilight";
     internal const string NameTwilightShifted   = "TwilightShifted";
     internal const string NameWinter   = "Winter";
     internal const string NameWistia   = "Wistia";
     /// <summary>
     /// Viridis follows Wistia instead of coming before it. The value is unaffected, and so is
     /// every other entry, because each constant is independent of its neighbours.
     /// </summary>
     internal const string NameViridis   = "Viridis";
     internal const string NameYellowGreen   = "YellowGreen";
     internal const string NameYellowGreenBlue   = "YellowGreenBlue";
     internal const string NameYellowHigh   = "YellowHigh";
     internal const string NameYellowJacket   = "YellowJacket";
     internal const string NameYellowOrangeBrown   = "YellowOrangeBrown";
     internal const string NameYellowOrangeRed   = "YellowOrangeRed";
     /// <summary>
     /// The seven Unique entries are placed after the Y names rather than in alphabetical position.
     /// Each is still a separate literal: "UniqueDeep" and "UniqueDeepDark" are distinct strings,
     /// and neither is a prefix match the code looks for.
     /// </summary>
     internal const string NameUnique   = "Unique";
     internal const string NameUniqueBright   = "UniqueBright";
     internal const string NameUniqueDark   = "UniqueDark";
     internal const string NameUniqueDeep   = "UniqueDeep";
     internal const string NameUniqueDeepDark   = "UniqueDeepDark";
     internal const string NameUniqueLight   = "UniqueLight";
     internal const string NameUniquePastel   = "UniquePastel";

     /// <summary>
     /// Each Get method copies its constant into a local and returns it. The result is the same
     /// string object as the literal, so repeated calls allocate nothing and always return equal
     /// values. These methods are the only link between the constants and the public properties. If
     /// a method body were changed to return other text, the public property would follow it, while
     /// internal code using the constant directly would still get the old value.
     /// </summary>
     internal static String GetAccent() { var result = NameAccent; return result; }
     internal static String GetArctic() { var result = NameArctic; return result; }
     internal static String GetAspect() { var result = NameAspect; return result; }
     internal static String GetAutumn() { var result = NameAutumn; return result; }
     internal static String GetBlackWhite() { var result = NameBlackWhite; return result; }
     internal static String GetBathymetry1() { var result = NameBathymetry1; return result; }
     internal static String GetBathymetry2() { var result = NameBathymetry2; return result; }
     internal static String GetBathymetryWarm() { var result = NameBathymetryWarm; return result; }
     internal static String GetBlueGreen() { var result = NameBlueGreen; return result; }
     internal static String GetBluePurple() { var result = NameBluePurple; return result; }
     internal static String GetBlueRed() { var result = NameBlueRed; return result; }
     internal static String GetBlues1() { var result = NameBlues1; return result; }
     internal static String GetBlues2() { var result = NameBlues2; return result; }
     internal static String GetBlueSteel() { var result = NameBlueSteel; return result; }
     internal static String GetBrownBlue() { var result = NameBrownBlue; return result; }
     internal static String GetBrownGreen() { var result = NameBrownGreen; return result; }
     internal static String GetBrownYellow() { var result = NameBrownYellow; return result; }
     internal static String GetCarnival() { var result = NameCarnival; return result; }
     /// <summary>
     /// The Get methods for the prefixed group return the hyphenated text, so GetCBF_Bright()
     /// yields "CBF-Bright" even though the method name has an underscore. The hyphen rule set out
     /// at the constants carries through unchanged.
     /// </summary>
     internal static String GetCBF_Bright() { var result = NameCBF_Bright; return result; }
     internal static String GetCBF_Dark() { var result = NameCBF_Dark; return result; }
     internal static String GetCBF_Deuteranopia8() { var result = NameCBF_Deuteranopia8; return result; }
     internal static String GetCBF_Deuteranopia12() { var result = NameCBF_Deuteranopia12; return result; }
     internal static String GetCBF_Deuteranopia15() { var result = NameCBF_Deuteranopia15; return result; }
     internal static String GetCBF_HighContrast() { var result = NameCBF_HighContrast; return result; }
     internal static String GetCBF_IBM() { var result = NameCBF_IBM; return result; }
     internal static String GetCBF_Incandescent() { var result = NameCBF_Incandescent; return result; }
     internal static String GetCBF_Iridescent() { var result = NameCBF_Iridescent; return result; }
     internal static String GetCBF_LandCover() { var result = NameCBF_LandCover; return result; }
     internal static String GetCBF_Light() { var result = NameCBF_Light; return result; }
     internal static String GetCBF_MediumContrast() { var result = NameCBF_MediumContrast; return result; }
     internal static String GetCBF_Muted() { var result = NameCBF_Muted; return result; }
     internal static String GetCBF_Pale() { var result = NameCBF_Pale; return result; }
     internal static String GetCBF_RainbowDiscrete14() { var result = NameCBF_RainbowDiscrete14; return result; }
     internal static String GetCBF_RainbowDiscrete29() { var result = NameCBF_RainbowDiscrete29; return result; }
     internal static String GetCBF_RainbowSmooth() { var result = NameCBF_RainbowSmooth; return result; }
     internal static String GetCBF_Sunset() { var result = NameCBF_Sunset; return result; }
     internal static String GetCBF_Vibrant() { var result = NameCBF_Vibrant; return result; }
     internal static String GetCBF_OkabeIto() { var result = NameCBF_OkabeIto; return result; }
     internal static String GetChromaDepth() { var result = NameChromaDepth; return result; }
     internal static String GetCividis() { var result = NameCividis; return result; }
     internal static String GetCold() { var result = NameCold; return result; }
     internal static String GetCopper() { var result = NameCopper; return result; }
     internal static String GetCoolWarm() { var result = NameCoolWarm; return result; }
     internal static String GetCottonCandy() { var result = NameCottonCandy; return result; }
     internal static String GetCubehelix() { var result = NameCubehelix; return result; }
     internal static String GetCurrentDir() { var result = NameCurrentDir; return result; }
     internal static String GetCurrentVelocity() { var result = NameCurrentVelocity; return result; }
     internal static String GetCurvature() { var result = NameCurvature; return result; }
     internal static String GetDark() { var result = NameDark; return result; }
     internal static String GetDEMPrint() { var result = NameDEMPrint; return result; }
     internal static String GetDEMScreen() { var result = NameDEMScreen; return result; }
     internal static String GetDesert() { var result = NameDesert; return result; }
     internal static String GetDesertification() { var result = NameDesertification; return result; }
     internal static String GetDirt() { var result = NameDirt; return result; }
     internal static String GetDireActive() { var result = NameDireActive; return result; }
     internal static String GetDryWet() { var result = NameDryWet; return result; }
     internal static String GetEarth() { var result = NameEarth; return result; }
     internal static String GetElevation1() { var result = NameElevation1; return result; }
     internal static String GetElevation2() { var result = NameElevation2; return result; }
     internal static String GetElevation3() { var result = NameElevation3; return result; }
     internal static String GetElevationDark() { var result = NameElevationDark; return result; }
     internal static String GetEqualMixed() { var result = NameEqualMixed; return result; }
     internal static String GetExploration() { var result = NameExploration; return result; }
     internal static String GetFlag() { var result = NameFlag; return result; }
     internal static String GetForecast() { var result = NameForecast; return result; }
     internal static String GetForest() { var result = NameForest; return result; }
     internal static String GetGeology() { var result = NameGeology; return result; }
     internal static String GetGlobalWarming() { var result = NameGlobalWarming; return result; }
     internal static String GetGlobe() { var result = NameGlobe; return result; }
     internal static String GetGravity1() { var result = NameGravity1; return result; }
     internal static String GetGravity2() { var result = NameGravity2; return result; }
     internal static String GetGreenBlue() { var result = NameGreenBlue; return result; }
     internal static String GetGreens1() { var result = NameGreens1; return result; }
     internal static String GetGreens2() { var result = NameGreens2; return result; }
     internal static String GetGreys() { var result = NameGreys; return result; }
     /// <summary>
     /// Like every other Get method, this one returns its constant with no input, branch or failure
     /// path. It cannot throw, return null or return anything but the one literal it names.
     /// </summary>
     internal static String GetGnuplot() { var result = NameGnuplot; return result; }
     internal static String GetHeat() { var result = NameHeat; return result; }
     internal static String GetHighPoints1() { var result = NameHighPoints1; return result; }
     internal static String GetHighPoints2() { var result = NameHighPoints2; return result; }
     internal static String GetHot() { var result = NameHot; return result; }
     internal static String GetHumidity() { var result = NameHumidity; return result; }
     internal static String GetIce1() { var result = NameIce1; return result; }
     internal static String GetIce2() { var result = NameIce2; return result; }
     internal static String GetIcefire() { var result = NameIcefire; return result; }
     internal static String GetInferno() { var result = NameInferno; return result; }
     internal static String GetJet() { var result = NameJet; return result; }
     internal static String GetLand1() { var result = NameLand1; return result; }
     internal static String GetLand2() { var result = NameLand2; return result; }
     internal static String GetLandEurope() { var result = NameLandEurope; return result; }
     internal static String GetLandAmerica() { var result = NameLandAmerica; return result; }
     internal static String GetLandArid() { var result = NameLandArid; return result; }
     internal static String GetLandSea() { var result = NameLandSea; return result; }
     internal static String GetMagma() { var result = NameMagma; return result; }
     internal static String GetMako() { var result = NameMako; return result; }
     internal static String GetOcean1() { var result = NameOcean1; return result; }
     internal static String GetOcean2() { var result = NameOcean2; return result; }
     internal static String GetOrangePurple() { var result = NameOrangePurple; return result; }
     internal static String GetOrangeRed() { var result = NameOrangeRed; return result; }
     internal static String GetOranges() { var result = NameOranges; return result; }
     internal static String GetPastel1() { var result = NamePastel1; return result; }
     internal static String GetPastel2() { var result = NamePastel2; return result; }
     internal static String GetPastel3() { var result = NamePastel3; return result; }
     internal static String GetPastel4() { var result = NamePastel4; return result; }
     internal static String GetPaired() { var result = NamePaired; return result; }
     internal static String GetPink() { var result = NamePink; return result; }
     internal static String GetPlasma() { var result = NamePlasma; return result; }
     internal static String GetPinkGreen() { var result = NamePinkGreen; return result; }
     internal static String GetPrism() { var result = NamePrism; return result; }
     internal static String GetPurpleBlue() { var result = NamePurpleBlue; return result; }
     internal static String GetPurpleBlueGreen() { var result = NamePurpleBlueGreen; return result; }
     internal static String GetPurpleGreen1() { var result = NamePurpleGreen1; return result; }
     internal static String GetPurpleGreen2() { var result = NamePurpleGreen2; return result; }
     internal static String GetPurpleRed() { var result = NamePurpleRed; return result; }
     internal static String GetPurples() { var result = NamePurples; return result; }
     /// <summary>
     /// The five numbered Rainbow methods return five distinct strings. Their digits are part of
     /// each value and are not passed in as an argument.
     /// </summary>
     internal static String GetRainbow1() { var result = NameRainbow1; return result; }
     internal static String GetRainbow2() { var result = NameRainbow2; return result; }
     internal static String GetRainbow3() { var result = NameRainbow3; return result; }
     internal static String GetRainbow4() { var result = NameRainbow4; return result; }
     internal static String GetRainbow5() { var result = NameRainbow5; return result; }
     internal static String GetRainbowLight() { var result = NameRainbowLight; return result; }
     internal static String GetRainbowPastel() { var result = NameRainbowPastel; return result; }
     internal static String GetRedBlue() { var result = NameRedBlue; return result; }
     internal static String GetRedGray() { var result = NameRedGray; return result; }
     internal static String GetRedPurple() { var result = NameRedPurple; return result; }
     internal static String GetRedYellowBlue() { var result = NameRedYellowBlue; return result; }
     internal static String GetRedYellowGreen() { var result = NameRedYellowGreen; return result; }
     internal static String GetRedHot() { var result = NameRedHot; return result; }
     internal static String GetReds() { var result = NameReds; return result; }
     internal static String GetRocket() { var result = NameRocket; return result; }
     internal static String GetSea() { var result = NameSea; return result; }
     internal static String GetSealand() { var result = NameSealand; return result; }
     internal static String GetSeismic() { var result = NameSeismic; return result; }
     internal static String GetSet1() { var result = NameSet1; return result; }
     internal static String GetSet2() { var result = NameSet2; return result; }
     internal static String GetSet3() { var result = NameSet3; return result; }
     internal static String GetSoil() { var result = NameSoil; return result; }
     internal static String GetSpectral() { var result = NameSpectral; return result; }
     internal static String GetSpice() { var result = NameSpice; return result; }
     internal static String GetSpring() { var result = NameSpring; return result; }
     internal static String GetStern() { var result = NameStern; return result; }
     internal static String GetSummer() { var result = NameSummer; return result; }
     internal static String GetSunset() { var result = NameSunset; return result; }
     internal static String GetTab10() { var result = NameTab10; return result; }
     internal static String GetTab20() { var result = NameTab20; return result; }
     internal static String GetTab20b() { var result = NameTab20b; return result; }
     internal static String GetTab20c() { var result = NameTab20c; return result; }
     internal static String GetTemperature() { var result = NameTemperature; return result; }
     internal static String GetTerrain() { var result = NameTerrain; return result; }
     internal static String GetTopo1() { var result = NameTopo1; return result; }
     internal static String GetTopo2() { var result = NameTopo2; return result; }
     internal static String GetTurbo() { var result = NameTurbo; return result; }
     internal static String GetTwilight() { var result = NameTwilight; return result; }
     internal static String GetTwilightShifted() { var result = NameTwilightShifted; return result; }
     internal static String GetWinter() { var result = NameWinter; return result; }
     internal static String GetWistia() { var result = NameWistia; return result; }
     internal static String GetViridis() { var result = NameViridis; return result; }
     internal static String GetYellowGreen() { var result = NameYellowGreen; return result; }
     internal static String GetYellowGreenBlue() { var result = NameYellowGreenBlue; return result; }
     internal static String GetYellowHigh() { var result = NameYellowHigh; return result; }
     internal static String GetYellowJacket() { var result = NameYellowJacket; return result; }
     internal static String GetYellowOrangeBrown() { var result = NameYellowOrangeBrown; return result; }
     internal static String GetYellowOrangeRed() { var result = NameYellowOrangeRed; return result; }
     /// <summary>
     /// The Unique methods close the list in the same order as the Unique constants. Keeping the
     /// three lists in matching order is not required for correctness but makes a missing entry
     /// easy to spot when comparing them.
     /// </summary>
     internal static String GetUnique() { var result = NameUnique; return result; }
     internal static String GetUniqueBright() { var result = NameUniqueBright; return result; }
     internal static String GetUniqueDark() { var result = NameUniqueDark; return result; }
     internal static String GetUniqueDeep() { var result = NameUniqueDeep; return result; }
     internal static String GetUniqueDeepDark() { var result = NameUniqueDeepDark; return result; }
     internal static String GetUniqueLight() { var result = NameUniqueLight; return result; }
     internal static String GetUniquePastel() { var result = NameUniquePastel; return result; }

     /// <summary>
     /// These getter-only static properties are the public surface. They have no setter, so a
     /// caller cannot replace a value. They are not constants, so their value is read at run time
     /// and is not copied into assemblies that use them. If this assembly is rebuilt with a changed
     /// string, callers elsewhere see the new text without being recompiled. The trade-off is that
     /// callers cannot use these properties in switch case labels or attribute arguments; they must
     /// compare with == or string.Equals instead.
     /// </summary>
     public static string Accent { get { return GetAccent(); } }
     public static string Arctic { get { return GetArctic(); } }
     public static string Aspect { get { return GetAspect(); } }
     public static string Autumn { get { return GetAutumn(); } }
     public static string BlackWhite { get { return GetBlackWhite(); } }
     public static string Bathymetry1 { get { return GetBathymetry1(); } }
     public static string Bathymetry2 { get { return GetBathymetry2(); } }
     public static string BathymetryWarm { get { return GetBathymetryWarm(); } }
     public static string BlueGreen { get { return GetBlueGreen(); } }
     public static string BluePurple { get { return GetBluePurple(); } }
     public static string BlueRed { get { return GetBlueRed(); } }
     public static string Blues1 { get { return GetBlues1(); } }
     public static string Blues2 { get { return GetBlues2(); } }
     public static string BlueSteel { get { return GetBlueSteel(); } }
     public static string BrownBlue { get { return GetBrownBlue(); } }
     public static string BrownGreen { get { return GetBrownGreen(); } }
     public static string BrownYellow { get { return GetBrownYellow(); } }
     public static string Carnival { get { return GetCarnival(); } }
     /// <summary>
     /// The public names in this group keep the underscore, but their values carry the hyphen. A
     /// caller reading DRAROVEL_ColorRampNames.CBF_Bright gets "CBF-Bright", so code that stores or
     /// displays the value will show a hyphen, not the property name.
     /// </summary>
     public static string CBF_Bright { get { return GetCBF_Bright(); } }
     public static string CBF_Dark { get { return GetCBF_Dark(); } }
     public static string CBF_Deuteranopia8 { get { return GetCBF_Deuteranopia8(); } }
     public static string CBF_Deuteranopia12 { get { return GetCBF_Deuteranopia12(); } }
     public static string CBF_Deuteranopia15 { get { return GetCBF_Deuteranopia15(); } }
     public static string CBF_HighContrast { get { return GetCBF_HighContrast(); } }
     public static string CBF_IBM { get { return GetCBF_IBM(); } }
     public static string CBF_Incandescent { get { return GetCBF_Incandescent(); } }
     public static string CBF_Iridescent { get { return GetCBF_Iridescent(); } }
     public static string CBF_LandCover { get { return GetCBF_LandCover(); } }
     public static string CBF_Light { get { return GetCBF_Light(); } }
     public static string CBF_MediumContrast { get { return GetCBF_MediumContrast(); } }
     public static string CBF_Muted { get { return GetCBF_Muted(); } }
     public static string CBF_Pale { get { return GetCBF_Pale(); } }
     public static string CBF_RainbowDiscrete14 { get { return GetCBF_RainbowDiscrete14(); } }
     public static string CBF_RainbowDiscrete29 { get { return GetCBF_RainbowDiscrete29(); } }
     public static string CBF_RainbowSmooth { get { return GetCBF_RainbowSmooth(); } }
     public static string CBF_Sunset { get { return GetCBF_Sunset(); } }
     public static string CBF_Vibrant { get { return GetCBF_Vibrant(); } }
     public static string CBF_OkabeIto { get { return GetCBF_OkabeIto(); } }
     public static string ChromaDepth { get { return GetChromaDepth(); } }
     public static string Cividis { get { return GetCividis(); } }
     public static string Cold { get { return GetCold(); } }
     public static string Copper { get { return GetCopper(); } }
     public static string CoolWarm { get { return GetCoolWarm(); } }
     public static string CottonCandy { get { return GetCottonCandy(); } }
     public static string Cubehelix { get { return GetCubehelix(); } }
     public static string CurrentDir { get { return GetCurrentDir(); } }
     public static string CurrentVelocity { get { return GetCurrentVelocity(); } }
     public static string Curvature { get { return GetCurvature(); } }
     public static string Dark { get { return GetDark(); } }
     public static string DEMPrint { get { return GetDEMPrint(); } }
     public static string DEMScreen { get { return GetDEMScreen(); } }
     public static string Desert { get { return GetDesert(); } }
     public static string Desertification { get { return GetDesertification(); } }
     public static string Dirt { get { return GetDirt(); } }
     public static string DireActive { get { return GetDireActive(); } }
     public static string DryWet { get { return GetDryWet(); } }
     public static string Earth { get { return GetEarth(); } }
     /// <summary>
     /// Elevation1, Elevation2 and Elevation3 each return their own literal, and ElevationDark
     /// returns a fourth. Code that builds one of these names by appending a number to "Elevation"
     /// would get a matching string for 1 to 3 only, since no other numbered value exists here.
     /// </summary>
     public static string Elevation1 { get { return GetElevation1(); } }
     public static string Elevation2 { get { return GetElevation2(); } }
     public static string Elevation3 { get { return GetElevation3(); } }
     public static string ElevationDark { get { return GetElevationDark(); } }
     public static string EqualMixed { get { return GetEqualMixed(); } }
     public static string Exploration { get { return GetExploration(); } }
     public static string Flag { get { return GetFlag(); } }
     public static string Forecast { get { return GetForecast(); } }
     public static string Forest { get { return GetForest(); } }
     public static string Geology { get { return GetGeology(); } }
     public static string GlobalWarming { get { return GetGlobalWarming(); } }
     public static string Globe { get { return GetGlobe(); } }
     public static string Gravity1 { get { return GetGravity1(); } }
     public static string Gravity2 { get { return GetGravity2(); } }
     public static string GreenBlue { get { return GetGreenBlue(); } }
     public static string Greens1 { get { return GetGreens1(); } }
     public static string Greens2 { get { return GetGreens2(); } }
     public static string Greys { get { return GetGreys(); } }
     public static string Gnuplot { get { return GetGnuplot(); } }
     public static string Heat { get { return GetHeat(); } }
     public static string HighPoints1 { get { return GetHighPoints1(); } }
     public static string HighPoints2 { get { return GetHighPoints2(); } }
     public static string Hot { get { return GetHot(); } }
     public static string Humidity { get { return GetHumidity(); } }
     public static string Ice1 { get { return GetIce1(); } }
     public static string Ice2 { get { return GetIce2(); } }
     public static string Icefire { get { return GetIcefire(); } }
     public static string Inferno { get { return GetInferno(); } }
     public static string Jet { get { return GetJet(); } }
     public static string Land1 { get { return GetLand1(); } }
     public static string Land2 { get { return GetLand2(); } }
     public static string LandEurope { get { return GetLandEurope(); } }
     public static string LandAmerica { get { return GetLandAmerica(); } }
     public static string LandArid { get { return GetLandArid(); } }
     public static string LandSea { get { return GetLandSea(); } }
     public static string Magma { get { return GetMagma(); } }
     public static string Mako { get { return GetMako(); } }
     public static string Ocean1 { get { return GetOcean1(); } }
     public static string Ocean2 { get { return GetOcean2(); } }
     public static string OrangePurple { get { return GetOrangePurple(); } }
     public static string OrangeRed { get { return GetOrangeRed(); } }
     public static string Oranges { get { return GetOranges(); } }
     public static string Pastel1 { get { return GetPastel1(); } }
     public static string Pastel2 { get { return GetPastel2(); } }
     public static string Pastel3 { get { return GetPastel3(); } }
     public static string Pastel4 { get { return GetPastel4(); } }
     public static string Paired { get { return GetPaired(); } }
     public static string Pink { get { return GetPink(); } }
     /// <summary>
     /// Plasma keeps the same out-of-order position here as among the constants and Get methods.
     /// That is why the three lists can be compared line by line.
     /// </summary>
     public static string Plasma { get { return GetPlasma(); } }
     public static string PinkGreen { get { return GetPinkGreen(); } }
     public static string Prism { get { return GetPrism(); } }
     public static string PurpleBlue { get { return GetPurpleBlue(); } }
     public static string PurpleBlueGreen { get { return GetPurpleBlueGreen(); } }
     public static string PurpleGreen1 { get { return GetPurpleGreen1(); } }
     public static string PurpleGreen2 { get { return GetPurpleGreen2(); } }
     public static string PurpleRed { get { return GetPurpleRed(); } }
     public static string Purples { get { return GetPurples(); } }
     public static string Rainbow1 { get { return GetRainbow1(); } }
     public static string Rainbow2 { get { return GetRainbow2(); } }
     public static string Rainbow3 { get { return GetRainbow3(); } }
     public static string Rainbow4 { get { return GetRainbow4(); } }
     public static string Rainbow5 { get { return GetRainbow5(); } }
     public static string RainbowLight { get { return GetRainbowLight(); } }
     public static string RainbowPastel { get { return GetRainbowPastel(); } }
     public static string RedBlue { get { return GetRedBlue(); } }
     public static string RedGray { get { return GetRedGray(); } }
     public static string RedPurple { get { return GetRedPurple(); } }
     public static string RedYellowBlue { get { return GetRedYellowBlue(); } }
     public static string RedYellowGreen { get { return GetRedYellowGreen(); } }
     public static string RedHot { get { return GetRedHot(); } }
     public static string Reds { get { return GetReds(); } }
     public static string Rocket { get { return GetRocket(); } }
     public static string Sea { get { return GetSea(); } }
     public static string Sealand { get { return GetSealand(); } }
     public static string Seismic { get { return GetSeismic(); } }
     public static string Set1 { get { return GetSet1(); } }
     public static string Set2 { get { return GetSet2(); } }
     public static string Set3 { get { return GetSet3(); } }
     public static string Soil { get { return GetSoil(); } }
     public static string Spectral { get { return GetSpectral(); } }
     public static string Spice { get { return GetSpice(); } }
     public static string Spring { get { return GetSpring(); } }
     public static string Stern { get { return GetStern(); } }
     public static string Summer { get { return GetSummer(); } }
     public static string Sunset { get { return GetSunset(); } }
     /// <summary>
     /// Tab10 and the Tab20 variants are returned exactly as stored, including the lower-case b and
     /// c suffixes. A caller that upper-cases the whole value before comparing will not match these
     /// strings unless it upper-cases both sides.
     /// </summary>
     public static string Tab10 { get { return GetTab10(); } }
     public static string Tab20 { get { return GetTab20(); } }
     public static string Tab20b { get { return GetTab20b(); } }
     public static string Tab20c { get { return GetTab20c(); } }
     public static string Temperature { get { return GetTemperature(); } }
     public static string Terrain { get { return GetTerrain(); } }
     public static string Topo1 { get { return GetTopo1(); } }
     public static string Topo2 { get { return GetTopo2(); } }
     public static string Turbo { get { return GetTurbo(); } }
     public static string Twilight { get { return GetTwilight(); } }
     public static string TwilightShifted { get { return GetTwilightShifted(); } }
     public static string Winter { get { return GetWinter(); } }
     public static string Wistia { get { return GetWistia(); } }
     public static string Viridis { get { return GetViridis(); } }
     public static string YellowGreen { get { return GetYellowGreen(); } }
     public static string YellowGreenBlue { get { return GetYellowGreenBlue(); } }
     public static string YellowHigh { get { return GetYellowHigh(); } }
     public static string YellowJacket { get { return GetYellowJacket(); } }
     public static string YellowOrangeBrown { get { return GetYellowOrangeBrown(); } }
     public static string YellowOrangeRed { get { return GetYellowOrangeRed(); } }
     /// <summary>
     /// Each of these seven properties calls its Get method, which returns the shared constant. So
     /// DRAROVEL_ColorRampNames.UniquePastel and the internal NameUniquePastel are the same
     /// "UniquePastel" text, as long as the two stay in step.
     /// </summary>
     public static string Unique { get { return GetUnique(); } }
     public static string UniqueBright { get { return GetUniqueBright(); } }
     public static string UniqueDark { get { return GetUniqueDark(); } }
     public static string UniqueDeep { get { return GetUniqueDeep(); } }
     public static string UniqueDeepDark { get { return GetUniqueDeepDark(); } }
     public static string UniqueLight { get { return GetUniqueLight(); } }
     /// <summary>
     /// This is the last of the 169 properties, one for each constant and Get method above. Adding
     /// a name after it needs matching entries at the end of the constant and Get method lists as
     /// well.
     /// </summary>
     public static string UniquePastel { get { return GetUniquePastel(); } }
  }
 }
