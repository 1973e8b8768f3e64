/*
 * Fills caller-supplied Hashtables with translated UI text for Japanese, Korean or Chinese, each
 * entry keyed by the English text it replaces. LoadLocalizedStrings hands its four tables and a
 * locale string to PopulateLocalizedStrings. That method picks one column index from the locale's
 * prefix and calls AddLanguage. AddLanguage copies that column of each static string[,] table into
 * the matching Hashtable through AddColumn. Descriptions, categories and general strings go
 * straight into the passed tables, while five per-form tables are built fresh and stored in
 * formStrings under form names. Every insert uses Hashtable.Add, so the passed tables must not
 * already hold any of the keys.
 */
using System;
using System.Collections;

/// <summary>
/// Holds only static members: a loaded flag, a web-mode flag, the column indices and the
/// translation tables. All callers therefore share one copy of each table, and the class keeps no
/// per-instance state. The tables are private and reach callers only as entries copied into the
/// Hashtables the callers pass in.
/// </summary>
internal class LocalizationLoader
{
	/// <summary>
	/// Backing store for LocalizationsLoaded. As a static bool it starts false and is shared across
	/// the application domain. The loading methods below neither read nor set it, so it changes
	/// only through the property.
	/// </summary>
	static bool localizationsLoaded;
	#region ** LocalizationsLoaded property

	/// <summary>
	/// Plain static accessor over localizationsLoaded with no validation, locking or side effect.
	/// PopulateLocalizedStrings runs the same way whatever the flag holds, so the flag does not
	/// guard against a second load.
	/// </summary>
	internal static bool LocalizationsLoaded
	{
		// Only returns the field; there is no lock and no volatile read around it.
		get { return localizationsLoaded; }
		// Any bool is stored as given. Setting true does not fill any tables, and setting false
		// does not clear tables that were already filled.
		set { localizationsLoaded = value; }
	}
	#endregion

	/// <summary>
	/// Set when a chart runs as a web chart.
	/// </summary>
	internal static bool IsWebMode;

	// Column 0 holds the English key; columns 1, 2 and 3 hold the Japanese, Korean and Chinese text.
	const int JapaneseColumn = 1;
	/// <summary>
	/// The column constants are passed unchanged to AddColumn as the second array index, so each
	/// must stay below the tables' width of four. A value of 4 or more would throw
	/// IndexOutOfRangeException on the first row, and 0 would map every English key to itself.
	/// </summary>
	const int KoreanColumn = 2;
	/// <summary>
	/// One Chinese column serves every locale that begins with "zh", so "zh-CN" and "zh-TW" both
	/// receive exactly the same text from column 3.
	/// </summary>
	const int ChineseColumn = 3;

	/// <summary>
	/// Entry point that forwards its five arguments unchanged, so it behaves exactly like
	/// PopulateLocalizedStrings. The four Hashtables are filled in place and nothing is returned.
	/// Descriptions, categories and strings receive flat English-to-translation pairs, while
	/// formStrings receives one nested Hashtable per form.
	/// </summary>
	internal static void LoadLocalizedStrings(
		Hashtable descriptions,
		Hashtable categories,
		Hashtable strings,
		Hashtable formStrings,
		string locale)
	{
		// No defaulting of the locale happens here; whatever string the caller passes, null
		// included, reaches the next method as is.
		PopulateLocalizedStrings(descriptions, categories, strings, formStrings, locale);		
	}
	/// <summary>
	/// Loads at most one language per call. The prefixes "ja", "ko" and "zh" differ in their first
	/// two characters, and "saveLocalizations" starts with none of them, so no locale can pass two
	/// of the independent if tests. For example, "ko-KR" passes only the Korean test and loads
	/// column 2, and "fr-FR" passes none, leaving the tables as passed. StartsWith with a string
	/// argument compares case-sensitively, so "JA-JP" also loads nothing.
	/// </summary>
	internal static void PopulateLocalizedStrings
		(Hashtable descriptions,
		Hashtable categories,
		Hashtable strings,
		Hashtable formStrings,
		string locale)
	{
		// The locale is used exactly as given, with no trimming or case folding. A null locale
		// makes the first StartsWith call throw NullReferenceException before any table is
		// touched.
		string language = locale;

		// English is the language of the keys themselves, so an English locale returns before
		// AddLanguage runs. All four tables, formStrings included, then stay exactly as the caller
		// passed them; "en-US" and "en-GB" both add nothing.
		if (language.StartsWith("en"))
			return;

		// "saveLocalizations" is tested for exact equality, not as a prefix. It routes to the
		// Japanese column, so that value fills the tables exactly as a "ja-JP" locale would,
		// including the five formStrings entries.
		if (language.StartsWith("ja") || language == "saveLocalizations")
			AddLanguage(descriptions, categories, strings, formStrings, JapaneseColumn);
		// Korean reads column 2. A bare "ko" also matches, because StartsWith returns true when
		// the string equals the prefix.
		if (language.StartsWith("ko"))
			AddLanguage(descriptions, categories, strings, formStrings, KoreanColumn);
		// No earlier branch returns, so a Japanese or Korean load still reaches this test. It only
		// costs a failed comparison there, since the distinct prefixes keep a second AddLanguage
		// call from happening.
		if (language.StartsWith("zh"))
			AddLanguage(descriptions, categories, strings, formStrings, ChineseColumn);
	}

	/// <summary>
	/// Copies one language column from every table into the target Hashtables. The three caller
	/// tables are filled first, then five new per-form Hashtables, and those are attached to
	/// formStrings last. As a result, formStrings gains entries only after every other table is
	/// populated. A second call with the same tables throws ArgumentException on the first repeated
	/// key, because every insert goes through Hashtable.Add rather than the indexer.
	/// </summary>
	static void AddLanguage(
		Hashtable descriptions,
		Hashtable categories,
		Hashtable strings,
		Hashtable formStrings,
		int column)
	{
		// Define local copies of form specific strings hashtables
		Hashtable Chart3DWizard = new Hashtable();
		// Each call creates fresh per-form tables. The nested Hashtables stored in formStrings
		// therefore belong to that dictionary alone and are shared neither with the static arrays
		// nor with tables made by earlier calls.
		Hashtable FloatArray2DEditorForm = new Hashtable();
		// Separate per-form tables let one English key carry different text per form. "Sample
		// border" maps to different Japanese wording in the general strings than in
		// BorderPickerForm. "Apply" sits in both the general strings and the wizard table without
		// a duplicate-key clash.
		Hashtable BorderPickerForm = new Hashtable();
		// The colour-picker keys include channel labels "A:", "R:", "G:" and "B:". Every column
		// repeats these labels unchanged, so those lookups return the same text in any language.
		Hashtable ColorPickerForm = new Hashtable();
		// The fill picker's keys "Color1" and "Color2" are distinct from the border picker's
		// "Color". Each picker's entries stay inside its own table anyway, so even identical keys
		// would not collide.
		Hashtable FillPickerForm = new Hashtable();

		// Tooltips
		AddColumn(descriptions, DescriptionTable, column);
		// Category names go into their own table, separate from descriptions. A category key
		// therefore never collides with a description key, even when the English text is the same.
		AddColumn(categories, CategoryTable, column);

		// Form strings
		AddColumn(strings, StringTable, column);

		// The picker and editor tables fill the local Hashtables, not the caller's. None of these
		// entries is visible to the caller until the formStrings.Add calls below run.
		AddColumn(BorderPickerForm, BorderPickerTable, column);
		// These five AddColumn calls can run in any order with the same result, because each
		// writes only to its own local Hashtable.
		AddColumn(ColorPickerForm, ColorPickerTable, column);
		AddColumn(FillPickerForm, FillPickerTable, column);
		// WizardTable repeats some StringTable keys, such as "Apply" and the grid-layout hint, and
		// gives the hint slightly different Japanese wording. Because it lands in a different
		// Hashtable, lookups through the wizard entry get the wizard's text.
		AddColumn(Chart3DWizard, WizardTable, column);
		// The array-editor table uses the key "Ok" while the wizard uses "OK". The default
		// Hashtable comparer treats string keys case-sensitively, and the two sit in separate
		// tables in any case, so neither shadows the other.
		AddColumn(FloatArray2DEditorForm, ArrayEditorTable, column);

		// Form names are the keys under which the nested tables are published. For example, the
		// Korean text for the border picker's "Color" is found by looking up "BorderPickerForm"
		// and then "Color", which yields "색". If formStrings already holds any of these five
		// names, Add throws ArgumentException.
		formStrings.Add("Chart3DWizard", Chart3DWizard);
		// Each nested table is reachable only through the key string given here. Code that reads
		// formStrings must spell the form name identically, with matching case, because Hashtable
		// compares the keys' own string equality.
		formStrings.Add("FloatArray2DEditorForm", FloatArray2DEditorForm);
		formStrings.Add("BorderPickerForm", BorderPickerForm);
		formStrings.Add("ColorPickerForm", ColorPickerForm);
		// If a formStrings.Add throws, the descriptions, categories and strings tables are already
		// filled and any form names added before the failure remain. A failed call therefore
		// leaves partial state and does not roll back.
		formStrings.Add("FillPickerForm", FillPickerForm);
	}

	/// <summary>
	/// Copies one column of a rectangular table into target, with column 0 of each row as the key
	/// and the chosen column as the value. Rows are inserted in table order, and empty cells are
	/// copied as they are rather than skipped. A key repeated within the table, or already in
	/// target, makes Hashtable.Add throw ArgumentException partway through, leaving the earlier
	/// rows inserted.
	/// </summary>
	static void AddColumn(Hashtable target, string[,] table, int column)
	{
		// GetLength(0) is the row count. Worked example with column 2 and the DescriptionTable row
		// that starts with "Bar color": table[row, 0] is "Bar color" and table[row, 2] is "바 색상",
		// so target["Bar color"] becomes "바 색상". Over CategoryTable the loop runs six times.
		for (int row = 0; row < table.GetLength(0); row++)
			target.Add(table[row, 0], table[row, column]);
	}

	/// <summary>
	/// Tooltip text keyed by the exact English description. A lookup hits only when the caller's
	/// text matches a key character for character, trailing periods included, so "Axis title" and
	/// "Axis title." are separate rows. As a C# rectangular array, every row must supply all four
	/// cells or the initializer does not compile. readonly stops the field from being reassigned
	/// but does not stop its elements from being changed at run time.
	/// </summary>
	static readonly string[,] DescriptionTable =
	{
		{ "Array of z-value data.", "Z 値データの配列です。", "z 값 데이터의 배열", "z-值数据的数组。" },
		{ "Auto calculation of contour levels", "等高レベルの間隔を決定するために、線形分布表を使用するかどうか取得または設定します。", "윤곽 수준의 자동 계산", "自动计算等高线级别" },
		{ "Axis grid across X", "X 軸を横切る軸グリッドです。", "X 축에서의 그리드", "整个X轴网格" },
		{ "Axis grid across Y", "Y 軸を横切る軸グリッドです。", "Y 축에서의 그리드", "整个Y轴网格" },
		{ "Axis grid across Z", "Z 軸を横切る軸グリッドです。", "Z 축에서의 그리드", "整个Z轴网格" },
		{ "Axis grid style", "軸グリッドのスタイルです。", "축 그리드 스타일", "坐标轴网格样式" },
		{ "Axis title", "軸のタイトルです。", "축 제목", "坐标轴标题" },
		{ "Axis title.", "軸のタイトルです。", "축 제목", "坐标轴标题。" },
		{ "Background color of 3-D cube", "3D キューブの背景色を取得または設定します。", "3-D 큐브 배경색", "3-D立方体的背景色" },
		{ "Bar color", "棒の色を取得または設定します。", "바 색상", "条形颜色" },
		{ "Bar column width(%)", "棒の列幅の割合を取得または設定します。", "바 행 너비(%)", "条形列宽度（百分比）" },
		{ "Bar origin(z-coordinate)", "棒グラフの起点（Z 座標）を取得または設定します。", "바 원점(z-좌표)", "条形原点（z轴）" },
		{ "Bar row width(%)", "棒の行幅の割合を取得または設定します。", "바 열 너비(%)", "条形行宽度（百分比）" },
		{ "Column mesh filter", "列のデータ結線の密度を取得または設定します。", "행 매쉬 필터", "列网状过滤器" },
		{ "Column number. If -1 then color applied to all column", "列番号を取得または設定します。-1を設定すると、すべての列に色が適用されます。", "행 번호. -1이면 모든 행에 색을 적용", "列号码。如果为-1则颜色应用到所有列" },
		{ "Determines position of axis annotation and text.", "軸ラベルやテキストの位置を取得または設定します。", "축 주석 및 텍스트의 위치를 정합니다", "确定轴标注和文字的位置。" },
		{ "Foreground color of 3-D cube", "3D キューブの前景色を取得または設定します。", "3D 큐브의 전경색", "3-D立方体的前景色" },
		{ "Get or sets whether major tickmark values are calculated automatically", "主目盛の値を自動的に計算するかどうか取得または設定します。", "주 눈금표시 값이 자동으로 계산되는지 여부를 가져오거나 설정합니다", "获取或设置一个值，该值指示是否主要刻度标记的值为自动计算。" },
		{ "Get or sets whether minor tickmark values are calculated automatically", "副目盛の値を自動的に計算するかどうか取得または設定します。", "보조 눈금표시 값이 자동으로 계산되는지 여부를 가져오거나 설정합니다", "获取或设置一个值，该值指示是否次要刻度标记的值为自动计算。" },
		{ "Gets axis value labels collection.", "軸の ValueLabels コレクションを取得します。", "축 값의 라벨 모음을 가져옵니다.", "获取坐标轴值标签集合。" },
		{ "Gets bar color collection.", "BarColor のコレクションを取得します。", "바의 색 모음을 가져옵니다.", "获取条形颜色集合。" },
		{ "Gets chart group", "Chart3DGroup を取得します。", "차트 그룹을 가져옵니다.", "获取图表分组。" },
		{ "Gets chart groups collection", "Chart3DGroup のコレクションを取得します。", "차트 그룹 모음을 가져옵니다.", "获取图表分组集合。" },
		{ "Gets colors collection for contour", "等高線の色コレクションを取得します。", "윤곽의 색 모음을 가져옵니다.", "获取等高线颜色的集合。" },
		{ "Gets column labels collection", "列ラベルのコレクションを取得します。", "행 라벨 모음을 가져옵니다.", "获取列标签集合。" },
		{ "Gets contour style collection", "等高線スタイルのコレクションを取得します。", "윤곽 스타일 모음을 가져옵니다.", "获取等高线样式集合。" },
		{ "Gets contour styles collection", "等高線スタイルのコレクションを取得します。", "윤곽 스타일 모음을 가져옵니다.", "获取等高线样式集合。" },
		{ "Gets label collection", "ラベルのコレクションを取得します。", "라벨 모음을 가져옵니다.", "获取标签集合。" },
		{ "Gets levels list", "レベルのリストを取得します。", "레벨 목록을 가져옵니다.", "获取级别列表。" },
		{ "Gets or set array of distances between data columns.", "データの列間の間隔の配列を取得または設定します。", "데이터 행 사이의 거리 배열을 가져오거나 설정합니다.", "获取或设置数据列之间距离的数组。" },
		{ "Gets or set array of distances between data rows.", "データの行間の間隔の配列を取得または設定します。", "데이터 열 사이의 거리 배열을 가져오거나 설정합니다.", "获取或设置数据行之间距离的数组。" },
		{ "Gets or set data array for contour(4D-chart).", "等高線（4D チャート）のデータ配列を取得または設定します。", "윤곽(4D-차트)의 데이터 배열을 가져오거나 설정합니다.", "获取或设置等高线（4D-图表）数据数组。" },
		{ "Gets or set data layout.", "データレイアウトを取得または設定します。", "데이터 레이아웃을 가져오거나 설정합니다.", "获取或设置数据布局。" },
		{ "Gets or set dataset", "データセットを取得または設定します。", "데이터 집합을 가져오거나 설정합니다.", "获取或设置数据集。" },
		{ "Gets or set first color for contour", "等高線の最初の色を取得または設定します。", "윤곽의 첫 색상을 가져오거나 설정합니다.", "获取或设置等高线第一个颜色。" },
		{ "Gets or set index for label", "ラベルのインデックスを取得または設定します。", "라벨에 대한 인덱스를 가져오거나 설정합니다.", "获取或设置标签的索引。" },
		{ "Gets or set irregular grid dataset", "不規則グリッドのデータセットを取得または設定します。", "불규칙 그리드 데이터 집합을 가져오거나 설정합니다.", "获取或设置不规则网格数据集。" },
		{ "Gets or set label text", "ラベルテキストを取得または設定します。", "라벨 텍스트를 가져오거나 설정합니다.", "获取或设置标签文本。" },
		{ "Gets or set level value", "レベル値を取得または設定します。", "레벨 값을 가져오거나 설정합니다.", "获取或设置级别值。" },
		{ "Gets or set line style for drawing contours", "等高線を描画する線のスタイルを取得または設定します。", "윤곽선 그리기에 대한 선 스타일을 가져오거나 설정합니다.", "获取或设置绘制等高线的线形样式。" },
		{ "Gets or set point dataset", "ポイントのデータセットを取得または設定します。", "점 데이터 집합을 가져오거나 설정합니다.", "获取或设置点数据集。" },
		{ "Gets or set regular grid dataset", "標準グリッドのデータセットを取得または設定します。", "불규칙 그리드 데이터 집합을 가져오거나 설정합니다.", "获取或设置规则网格数据集。" },
		{ "Gets or set second color for contour", "等高線の二次色を取得または設定します。", "윤곽에 대한 두 번째 색을 가져오거나 설정합니다.", "获取或设置等高线的第二个颜色。" },
		{ "Gets or set zone fill color", "領域区分の塗りつぶし色を取得または設定します。", "영역 채우기 색상을 가져오거나 설정합니다.", "获取或设置区域填充颜色。" },
		{ "Gets or sets a value indicating whether to use anti-aliasing when rendering the chart.", "グラフを描画する際アンチエイリアスを使用するかどうか取得または設定します。", "차트 랜더링 시 안티 앨리어싱을 사용하는지 여부를 나타내는 값을 가져오거나 설정합니다.", "获取或设置一个值，该值指示是否在呈现图表的时候使用抗锯齿模式。" },
		{ "Gets or sets a value indicating whether to use double buffer when repainting the chart.", "グラフを描画する際ダブルバッファを使用するかどうか取得または設定します。", "차트 재 채색 시 이중 버퍼를 사용하는지 여부를 나타내는 값을 가져오거나 설정합니다.", "获取或设置一个值，该值指示是否使用双缓冲技术重绘图表。" },
		{ "Gets or sets array of levels for contour calculation", "等高線の計算のためのレベルの配列を取得または設定します。", "윤곽 계산에 대한 레벨 배열을 가져오거나 설정합니다.", "获取或设置等高线计算级别的数组。" },
		{ "Gets or sets column format", "列の書式を取得または設定します。", "행 형식을 가져오거나 설정합니다.", "获取或设置列格式。" },
		{ "Gets or sets level style", "レベルのスタイルを取得または設定します。", "레벨 스타일을 가져오거나 설정합니다.", "获取或设置级别样式。" },
		{ "Gets or sets numbers of contours", "等高線の数を取得または設定します。", "윤곽의 개수를 가져오거나 설정합니다.", "获取或设置等高线的数目。" },
		{ "Gets or sets permission to allow the chart to redraw itself", "グラフを再描画することを可能にするかどうか取得または設定します。", "차트가 스스로를 다시 그릴 수 있는 허용을 가져오거나 설정합니다.", "获取或设置图表重绘自身的权限。" },
		{ "Gets or sets predefined colors for contour styles", "等高線スタイルの定義済みの色のコレクションを取得します。", "윤곽 스타일에 대한 사전 설정 색을 가져오거나 설정합니다.", "获取或设置等高线样式预定义颜色。" },
		{ "Gets or sets predefined view.", "定義済みの表示設定を取得または設定します。", "사전 설정 보기를 가져오거나 설정합니다.", "获取或设置预定义视图。" },
		{ "Gets or sets row format", "行の書式を取得または設定します。", "열 형식을 가져오거나 설정합니다.", "获取或设置行格式。" },
		{ "Gets or sets the 3D-view plane of the label", "ラベルの 3D 表示面を取得または設定します。", "라벨의 3D-뷰 면을 가져오거나 설정합니다.", "获取或设置标签的3D视图平面。" },
		{ "Gets or sets the annotation format string used with manual formats", "手動による書式設定で使用して、軸ラベルの書式文字列を取得または設定します。", "매뉴얼 형식에 사용되는 주석 형식 문자열을 가져오거나 설정합니다.", "获取或设置使用手册格式的注释格式字符串。" },
		{ "Gets or sets the annotation format", "軸ラベルの書式を取得または設定します。", "주석 형식을 가져오거나 설정합니다.", "获取或设置注释格式。" },
		{ "Gets or sets the attachment data for the label", "ラベルの添付データを取得または設定します。", "라벨에 대한 첨부 데이터를 가져오거나 설정합니다.", "获取或设置标签的附件数据。" },
		{ "Gets or sets the backcolor", "背景色を取得または設定します。", "backcolor을 가져오거나 설정합니다.", "获取或设置背景色。" },
		{ "Gets or sets the border color", "枠線の色を取得または設定します。", "경계 색을 가져오거나 설정합니다.", "获取或设置边框颜色。" },
		{ "Gets or sets the border style", "枠線のスタイルを取得または設定します。", "경계 스타일을 가져오거나 설정합니다.", "获取或设置边框样式。" },
		{ "Gets or sets the border thickness", "枠線の太さを取得または設定します。", "경계 두께를 가져오거나 설정합니다.", "获取或设置边框粗细。" },
		{ "Gets or sets the color of a data point symbol", "データポイントシンボルの色を取得または設定します。", "데이터 점 기호의 색을 가져오거나 설정합니다.", "获取或设置一个数据点符号的颜色。" },
		{ "Gets or sets the color of a plotted line", "描画する線の色を取得または設定します。", "제도 라인의 색을 가져오거나 설정합니다.", "获取或设置绘制线形的颜色。" },
		{ "Gets or sets the control style", "コントロールのスタイルを取得または設定します。", "컨트롤 스타일을 가져오거나 설정합니다.", "获取或设置控件样式。" },
		{ "Gets or sets the default location of the object.  Negative values will allow autopositioning.", "オブジェクトのデフォルトの位置を取得または設定します。負数の場合、自動的に位置を設定します。", "객체의 기본 위치를 가져오거나 설정합니다. 음수 값은 자동 배치를 허용한다는 뜻 입니다.", "获取或设置对象的默认位置。负值将允许自动定位。" },
		{ "Gets or sets the default size of the object.  Negative values will allow autopositioning.", "オブジェクトのデフォルトのサイズを取得または設定します。負数の場合、自動的にサイズを設定します。", "객체의 기본 크기를 가져오거나 설정합니다. 음수 값은 자동 배치를 허용한다는 뜻 입니다.", "获取或设置对象的默认尺寸。负值将允许自动定位。" },
		{ "Gets or sets the font object", "Font オブジェクトを取得します。", "글꼴 객체를 가져오거나 설정합니다.", "获取或设置字体对象。" },
		{ "Gets or sets the forecolor", "前景色を取得または設定します。", "forecolor을 가져오거나 설정합니다.", "获取或设置前景色。" },
		{ "Gets or sets the general positioning of the legend", "凡例の一般的な位置を取得または設定します。", "기호 설명표의 일반 배치를 가져오거나 설정합니다.", "获取或设置图例的通用定位。" },
		{ "Gets or sets the general positioning of the object", "オブジェクトの一般的な位置を取得または設定します。", "객체의 일반 위치를 가져오거나 설정합니다.", "获取或设置对象的通用定位。" },
		{ "Gets or sets the image alignment", "イメージの配置を取得または設定します。", "이미지 정렬을 가져오거나 설정합니다.", "获取或设置图片的对齐方式。" },
		{ "Gets or sets the label attachment method", "ラベルの添付方法を取得または設定します。", "라벨 첨부 매소드를 가져오거나 설정합니다.", "获取或设置标签附加附件的方法。" },
		{ "Gets or sets the label name", "ラベル名を取得または設定します。", "라벨 이름을 가져오거나 설정합니다.", "获取或设置标签名称。" },
		{ "Gets or sets the legend orientation", "凡例の方向を取得または設定します。", "기호 설명표 방향을 가져오거나 설정합니다.", "获取或设置图例的方位。" },
		{ "Gets or sets the legend type of zoned chart.", "領域区分グラフの凡例の形式を取得または設定します。", "영역 차트의 기호 설명표 유형을 가져오거나 설정합니다.", "获取或设置分区的图表的图例类型。" },
		{ "Gets or sets the location of the object in chart control client coordinates.  Modifying this value will change LocationDefault", "グラフコントロールのクライアント座標で、オブジェクトの位置を取得または設定します。この値を変更すると LocationDefault が更新されます。", "차트 컨트롤 클라이언트 좌표 내 객체의 위치를 가져오거나 설정합니다. 이 값을 변경하면 LocationDefault도 변경될 것 입니다", "获取或设置基于控件客户区坐标系的对象的位置。修改此值将改变LocationDefault" },
		{ "Gets or sets the maximum value of the axis", "軸の最大値を取得または設定します。", "축의 최대 값을 가져오거나 설정합니다", "获取或设置坐标轴的最大值。" },
		{ "Gets or sets the minimum value of the axis", "軸の最小値を取得または設定します。", "축의 최소 값을 가져오거나 설정합니다", "获取或设置坐标轴的最小值。" },
		{ "Gets or sets the object visibility", "オブジェクトを表示するかどうか取得または設定します。", "객체의 가시성을 가져오거나 설정합니다", "获取或设置对象是否可见。" },
		{ "Gets or sets the offset distance from an associated data point", "関連するデータ点からのオフセットの距離を取得または設定します。", "관련 데이터 점으로부터의 오프셋 거리를 가져오거나 설정합니다", "获取或设置相关联的数据点的偏移距离。" },
		{ "Gets or sets the opaqueness of the background", "背景を不透明にするかどうか取得または設定します。", "배경의 불투명성을 가져오거나 설정합니다", "获取或设置背景的不透明度。" },
		{ "Gets or sets the outline color of the data point symbol", "データ点のシンボルの輪郭線の色を取得または設定します。", "데이터 점 기호의 외곽 색을 가져오거나 설정합니다", "获取或设置数据点符号的轮廓颜色。" },
		{ "Gets or sets the outline width of the data point symbol", "データ点のシンボルの輪郭線の幅を取得または設定します。", "데이터 점 기호의 외곽 너비를 가져오거나 설정합니다", "获取或设置数据点符号的轮廓宽度。" },
		{ "Gets or sets the pattern of a plotted line", "描画する線のパターンを取得または設定します。", "제도 라인의 패턴을 가져오거나 설정합니다", "获取或设置绘制的线的模式。" },
		{ "Gets or sets the position of the label relative it's specified location", "指定した位置を基準にラベルの位置を取得または設定します。", "라벨의 지정된 위치에 대해 상대적인 위치를 가져오거나 설정합니다", "获取或设置标签相对于指定的位置的位置。" },
		{ "Gets or sets the primary text of the object", "オブジェクトの一次テキストを取得または設定します。", "객체의 기본 텍스트를 가져오거나 설정합니다.", "获取或设置对象的主要文本。" },
		{ "Gets or sets the radius of rounding for all corners of rectangle.", "矩形のすべての角に対する丸め処理の半径を取得または設定します。", "사각형의 모든 모서리에 대한 둥글림의 반지름을 가져오거나 설정합니다.", "获取或设置矩形所有角的圆角的半径。" },
		{ "Gets or sets the radius of rounding for left bottom corner of rectangle.", "矩形の左下の角に対する丸め処理の半径を取得または設定します。", "사각형의 왼쪽 하단 모서리에 대한 둥글림의 반지름을 가져오거나 설정합니다.", "获取或设置矩形左下角的圆角的半径。" },
		{ "Gets or sets the radius of rounding for left top corner of rectangle.", "矩形の左上の角に対する丸め処理の半径を取得または設定します。", "사각형의 왼쪽 상단 모서리에 대한 둥글림의 반지름을 가져오거나 설정합니다.", "获取或设置矩形左上角的圆角的半径。" },
		{ "Gets or sets the radius of rounding for right bottom corner of rectangle.", "矩形の右下の角に対する丸め処理の半径を取得または設定します。", "사각형의 오른쪽 하단 모서리에 대한 둥글림의 반지름을 가져오거나 설정합니다.", "获取或设置矩形右下角的圆角的半径。" },
		{ "Gets or sets the radius of rounding for right top corner of rectangle.", "矩形の右上の角に対する丸め処理の半径を取得または設定します。", "사각형의 오른쪽 상단 모서리에 대한 둥글림의 반지름을 가져오거나 설정합니다.", "获取或设置矩形右上角的圆角的半径。" },
		{ "Gets or sets the second backcolor.", "二次背景色を取得または設定します。", "두 번째 backcolor을 가져오거나 설정합니다.", "获取或设置第二背景色。" },
		{ "Gets or sets the series label.", "データセットのラベルを取得または設定します。", "시리즈 라벨을 가져오거나 설정합니다.", "获取或设置系列标签。" },
		{ "Gets or sets the series visibility.", "データセットを表示するかどうか取得または設定します。", "시리즈의 가시성을 가져오거나 설정합니다.", "获取或设置系列是否可见。" },
		{ "Gets or sets the shape of a data point symbol", "データポイントシンボルの形状を取得または設定します。", "데이터 점 기호의 모양을 가져오거나 설정합니다", "获取或设置数据点符号的形状。" },
		{ "Gets or sets the size of a data point symbol", "データポイントシンボルのサイズを取得または設定します。", "데이터 점 기호의 크기를 가져오거나 설정합니다", "获取或设置数据点符号的尺寸。" },
		{ "Gets or sets the size of the object in chart control client coordinates.  Modifying this value will change SizeDefault.", "グラフコントロールのクライアント座標で、オブジェクトのサイズを取得または設定します。この値を変更すると SizeDefault が更新されます。", "차트 컨트롤 클라이언트 좌표 내 객체의 크기를 가져오거나 설정합니다. 이 값을 변경할 경우 SizeDefault도 변경됩니다.", "获取或设置基于控件客户区坐标系的对象的尺寸。改变此值将改变SizeDefault。" },
		{ "Gets or sets the text horizontal alignment", "テキストの水平方向の配置を取得または設定します。", "텍스트 가로 맞춤을 가져오거나 설정합니다", "获取或设置文本水平对齐方式。" },
		{ "Gets or sets the text orientation", "テキストの方向を取得または設定します。", "텍스트 방향을 가져오거나 설정합니다", "获取或设置文本方位。" },
		{ "Gets or sets the text rotational orientation", "テキストの回転方向を取得または設定します。", "텍스트 회전 방향을 가져오거나 설정합니다", "获取或设置文本旋转方位。" },
		{ "Gets or sets the text vertical alignment", "テキストの垂直方向の配置を取得または設定します。", "텍스트 세로 맞춤을 가져오거나 설정합니다", "获取或设置文本垂直对齐方式。" },
		{ "Gets or sets the thickness of a plotted line", "描画する線の太さを取得または設定します。", "제도 라인의 두께를 가져오거나 설정합니다", "获取或设置绘制线形的粗细。" },
		{ "Gets or sets the type of gradient background filling.", "背景のグラデーションによる塗潰しスタイルを取得または設定します。", "그라디언트 배경 채움의 유형을 가져오거나 설정합니다.", "获取或设置渐变背景填充的类型。" },
		{ "Gets or sets the type of hatch background filling.", "背景のハッチパターンによる塗潰しスタイルを取得または設定します。", "해치 배경 채움의 유형을 가져오거나 설정합니다.", "获取或设置阴影背景填充的类型。" },
		{ "Gets or sets the units between major tick marks", "主目盛の単位を取得または設定します。", "주 눈금표시 사이의 단위를 가져오거나 설정합니다", "获取或设置主要刻度之间的单位。" },
		{ "Gets or sets the units between minor tick marks", "副目盛の単位を取得または設定します。", "보조 눈금표시 사이의 단위를 가져오거나 설정합니다", "获取或设置次要刻度之间的单位。" },
		{ "Gets or sets the whether the background is opaque", "背景を不透明にするかどうか取得または設定します。", "배경의 불투명성 여부를 가져오거나 설정합니다", "获取或设置是否背景不透明。" },
		{ "Gets or sets transparency of data plotting", "描画するデータの透過率を取得または設定します。", "데이터 제도의 투명성을 가져오거나 설정합니다", "获取或设置数据绘制的不透明度。" },
		{ "Gets or sets type of chart", "グラフの種類を取得または設定します。", "차트의 유형을 가져오거나 설정합니다", "获取或设置图表的类型。" },
		{ "Gets or sets view parameters.", "表示のパラメータを取得または設定します。", "보기 매개변수를 가져오거나 설정합니다", "获取或设置视图参数。" },
		{ "Gets or sets whether a connecting line is drawn to an associated data point", "関連するデータ点を結んだ線を描画するかどうかを取得または設定します。", "관련 데이터 점으로 연결 선을 그리는지 여부를 가져오거나 설정합니다.", "获取或设置一个值，该值指示是否在相关联的数据点之间绘制连接线。" },
		{ "Gets or sets whether a print dialog is used when printing", "印刷時に印刷ダイアログを使用するかどうか取得または設定します。", "인쇄 시 인쇄 대화창을 사용하는지 여부를 가져오거나 설정합니다.", "获取或设置一个值，该值指示是否在打印时使用打印对话框。" },
		{ "Gets or sets whether grid lines are to appear on the XY-plane.", "XY 面上にグリッド線を表示するかどうかを取得または設定します。", "XY-면에 그리드 선이 나타나는지 여부를 가져오거나 설정합니다.", "获取或设置一个值，该值指示是否网格线显示在XY平面上。" },
		{ "Gets or sets whether grid lines are to appear on the XZ-plane.", "XZ 面上にグリッド線を表示するかどうかを取得または設定します。", "XZ-면에 그리드 선이 나타나는지 여부를 가져오거나 설정합니다.", "获取或设置一个值，该值指示是否网格线显示在XZ平面上。" },
		{ "Gets or sets whether grid lines are to appear on the YZ-plane.", "YZ 面上にグリッド線を表示するかどうかを取得または設定します。", "YZ-면에 그리드 선이 나타나는지 여부를 가져오거나 설정합니다.", "获取或设置一个值，该值指示是否网格线显示在YZ平面上。" },
		{ "Gets or sets whether text automatically wraps", "テキストを自動的にワードラップするかどうか取得または設定します。", "텍스트 자동 줄바꿈 여부를 가져오거나 설정합니다.", "获取或设置一个值，该值指示是否文本自动折行。" },
		{ "Gets or sets whether the axis minimum value is calculated automatically", "軸の最小値を自動的に計算するかどうか取得または設定します。", "축 최소값이 자동으로 계산되는지 여부를 가져오거나 설정합니다.", "获取或设置一个值，该值指示是否坐标轴最小值为自动计算。" },
		{ "Gets or sets whether the full plotting cube is shown.", "プロットキューブ全体を表示するかどうか取得または設定します。", "전체 제도 큐브를 표시하는지 여부를 가져오거나 설정합니다.", "获取或设置一个值，该值指示是否显示完整的绘图立方体。" },
		{ "Gets or sets whether the series points are connected with lines.", "データセットのポイントを線で結ぶかどうか取得または設定します。", "시리즈 점이 선으로 연결되는지 여부를 가져오거나 설정합니다.", "获取或设置一个值，该值指示是否系列点由线形连接。" },
		{ "Gets or sets zone calculation method", "領域区分の計算方法を取得または設定します。", "영역 계산 매소드를 가져오거나 설정합니다", "获取或设置分区计算方法。" },
		{ "Gets point series collection", "データ点のデータセットのコレクションを取得します。", "점 시리즈 모음을 가져옵니다", "获取点系列集合。" },
		{ "Gets row labels collection", "行ラベルのコレクションを取得します。", "열 라벨 모음을 가져옵니다", "获取行标签集合。" },
		{ "Gets the 3d-view object", "View オブジェクトを取得します。", "3d-뷰 객체를 가져옵니다", "获取3D视图对象。" },
		{ "Gets the Assembly File Version of the Chart as a string", "アセンブリのファイルバージョンを文字列で取得します。", "차트의 어셈블리 파일 버전을 문자열로 가져옵니다", "获取字符串表示的图表的程序集文件版本号。" },
		{ "Gets the Assembly Version of the Chart as a string", "アセンブリのアセンブリバージョンを文字列で取得します。", "차트의 어셈블리 버전을 문자열로 가져옵니다", "获取字符串表示的图表的程序集版本号。" },
		{ "Gets the axes collection object", "軸のコレクションを取得します。", "축 모음 객체를 가져옵니다", "获取坐标轴集合对象。" },
		{ "Gets the axis grid.", "軸のグリッドを取得します。", "축 그리드를 가져옵니다.", "获取坐标轴网格。" },
		{ "Gets the axis label font", "軸ラベルのフォントを取得します。", "축 라벨 글꼴을 가져옵니다", "获取坐标轴标签字体。" },
		{ "Gets the axis title font", "軸タイトルのフォントを取得します。", "축 제목 글꼴을 가져옵니다", "获取坐标轴标题字体。" },
		{ "Gets the bar object", "Bar オブジェクトを取得します。", "바 객체를 가져옵니다", "获取条形对象。" },
		{ "Gets the border object", "Border オブジェクトを取得します。", "경계 객체를 가져옵니다", "获取边框对象。" },
		{ "Gets the border rounding.", "枠線の角の丸め処理に関する設定です。", "경계의 둥글림을 가져옵니다.", "获取边框圆角。" },
		{ "Gets the ceiling object", "Ceiling オブジェクトを取得します。", "천정 객체를 가져옵니다", "获取顶棚对象。" },
		{ "Gets the chart area style", "AreaStyle オブジェクトを取得します。", "차트 영역 스타일을 가져옵니다", "获取图表区域样式。" },
		{ "Gets the chart data object", "ChartData オブジェクトを取得します。", "차트 데이터 객체를 가져옵니다", "获取图表数据对象。" },
		{ "Gets the chart style", "Style オブジェクトを取得します。", "차트 스타일을 가져옵니다", "获取图表样式。" },
		{ "Gets the contour object", "Contour オブジェクトを取得します。", "윤곽 객체를 가져옵니다", "获取等高线对象。" },
		{ "Gets the control chart area object", "コントロールの ChartArea オブジェクトを取得します。", "컨트롤 차트 영역 객체를 가져옵니다", "获取控件图表区域对象。" },
		{ "Gets the control chart groups object", "コントロールの ChartGroups オブジェクトを取得します。", "컨트롤 차트 그룹 객체를 가져옵니다", "获取控件图表分组对象。" },
		{ "Gets the control chart labels object", "コントロールの ChartLabel オブジェクトを取得します。", "컨트롤 차트 라벨 객체를 가져옵니다", "获取控件图表标签对象。" },
		{ "Gets the control footer object", "コントロールの Footer オブジェクトを取得します。", "컨트롤 바닥글 객체를 가져옵니다", "获取控件页脚对象。" },
		{ "Gets the control header object", "コントロールの Header オブジェクトを取得します。", "컨트롤 머리글 객체를 가져옵니다", "获取控件标头对象。" },
		{ "Gets the control legend object", "コントロールの Legend オブジェクトを取得します。", "컨트롤 기호 설명표 객체를 가져옵니다", "获取控件图例对象。" },
		{ "Gets the default label style", "デフォルトのラベルスタイルを取得します。", "기본 라벨 스타일을 가져옵니다", "获取默认标签样式。" },
		{ "Gets the elevation object", "Elevation オブジェクトを取得します。", "고도 객체를 가져옵니다", "获取高程对象。" },
		{ "Gets the floor object", "Floor オブジェクトを取得します。", "바닥 객체를 가져옵니다", "获取地板对象。" },
		{ "Gets the font object", "Font オブジェクトを取得します。", "글꼴 객체를 가져옵니다", "获取字体对象。" },
		{ "Gets the footer style", "フッタのスタイルを取得します。", "바닥글 객체를 가져옵니다", "获取页脚样式。" },
		{ "Gets the header style", "ヘッダのスタイルを取得します。", "머리글 객체를 가져옵니다", "获取页眉样式。" },
		{ "Gets the legend style", "凡例のスタイルを取得します。", "기호 설명표 객체를 가져옵니다", "获取图例样式。" },
		{ "Gets the location of the label.", "ラベルの位置を取得します。", "라벨의 위치를 가져옵니다.", "获取标签的位置。" },
		{ "Gets the object style.  A object's style usually inherits from its parent object ", "オブジェクトのスタイルを取得します。オブジェクトのスタイルは、通常親オブジェクトから継承されます。", "객체 스타일을 가져옵니다. 객체의 스타일은 일반적으로 부모 객체로부터 상속 받습니다", "获取对象的样式。一个对象的样式通常继承自其父对象" },
		{ "Gets the series point number.", "データセット内のデータ点の数を取得します。", "시리즈 점 숫자를 가져옵니다.", "获取系列点的数量。" },
		{ "Gets the series points.", "データセット内のデータ点の配列を取得または設定します。", "시리지 점을 가져옵니다.", "获取系列的点。" },
		{ "Gets the series style.", "データセットのスタイルを取得します。", "시리즈 스타일을 가져옵니다.", "获取系列的样式。" },
		{ "Gets the size of the label.", "ラベルのサイズを取得します。", "라벨의 크기를 가져옵니다.", "获取标签的尺寸。" },
		{ "Gets the surface object", "Surface オブジェクトを取得します。", "표면 객체를 가져옵니다.", "获取曲面对象。" },
		{ "Gets the X axis object", "X 軸のオブジェクトを取得します。", "X 축 객체를 가져옵니다", "获取X坐标轴对象。" },
		{ "Gets the Y axis object", "Y 軸のオブジェクトを取得します。", "Y 축 객체를 가져옵니다", "获取Y坐标轴对象。" },
		{ "Gets the Z axis object", "Z 軸のオブジェクトを取得します。", "Z 축 객체를 가져옵니다", "获取Z坐标轴对象。" },
		{ "Grid line style", "グリッド線のラインスタイルを取得または設定します。", "그리드 선 스타일", "网格线样式" },
		{ "Horizontal shift", "グラフの表示域の水平方向の移動を取得または設定します。", "수평 이동", "水平切换" },
		{ "Indicates space between neighbor columns.", "グリッドの列間の間隔を指定します。", "인접하는 행 사이의 공간을 나타냅니다.", "表示相邻列之间的间距。" },
		{ "Indicates space between neighbor rows", "グリッドの行間の間隔を指定します。", "인접하는 열 사이의 공간을 나타냅니다", "表示相邻行之间的间距。" },
		{ "Is axis annotation rotated", "軸ラベルを回転させるかどうかを取得または設定します。", "축 주석 회전 입니다", "是否坐标轴标注旋转" },
		{ "Is axis annotation vertical", "軸ラベルを垂直にするかどうかを取得または設定します。", "축 주석 세로형 입니다", "是否坐标轴竖排" },
		{ "Is axis visible", "軸を表示するかどうか取得または設定します。", "축이 표시 가능합니다", "是否坐标轴可见" },
		{ "Is chart contoured", "グラフの等高線を表示するかどうか取得または設定します。", "차트 외곽 표시 되어 있습니다", "是否图表显示为轮廓" },
		{ "Is chart view interactive", "グラフの表示をインタラクティブに変更できるようにするかどうか取得または設定します。", "차트 보기 상호작용입니다", "是否图表视图可交互" },
		{ "Is chart zoned", "領域区分を表示するかどうか取得または設定します。", "차트 영역화 입니다", "是否图表分区" },
		{ "Is column width fixed", "列幅を固定するかどうか取得または設定します。", "행 너비 고정입니다", "是否固定列宽" },
		{ "Is plotting meshed", "データ結線を表示するかどうか取得または設定します。", "매쉬형 제도 입니다", "是否绘制网格" },
		{ "Is plotting shaded", "陰影を描画するかどうか取得または設定します。", "그림자 제도 입니다", "是否绘制阴影" },
		{ "Is row width fixed", "行幅を固定するかどうか取得または設定します。", "열 넓이 고정입니다", "是否固定行宽度" },
		{ "Label text", "ラベルのテキストを取得または設定します。", "라벨 텍스트 ", "标签文本" },
		{ "Mesh bottom color", "データ結線の下部の色を取得または設定します。", "매쉬 하단 색", "网格底部颜色" },
		{ "Mesh top color", "データ結線の上部の色を取得または設定します。", "매쉬 상단 색", "网格顶部颜色" },
		{ "Method of axis annotation.", "使用する軸ラベルの方法を取得または設定します。", "축 주석의 매소드", "坐标轴标注方法。" },
		{ "Number of data columns.", "データ列の数を取得または設定します。", "데이터 행의 개수", "数据列的数量。" },
		{ "Number of data rows.", "データ行の数を取得または設定します。", "데이터 열의 개수", "数据行的数量。" },
		{ "Perspective of 3-D view", "3D 表示の奥行きを取得または設定します。", "3-D 뷰의 관점", "3D-视图的透视" },
		{ "Points drop lines", "各データ点に垂線を表示するかどうか取得または設定します。", "점 드롭 선", "点下降线" },
		{ "Preview method", "グラフをプレビューする方法を取得または設定します。", "미리보기 방법", "预览方法" },
		{ "Rotation around X-axis", "X 軸の回転度数を取得または設定します。", "X-축 주위로 회전", "围绕X-轴旋转" },
		{ "Rotation around Y-axis", "Y 軸の回転度数を取得または設定します。", "Y-축 주위로 회전", "围绕Y-轴旋转" },
		{ "Rotation around Z-axis", "Z 軸の回転度数を取得または設定します。", "Z-축 주위로 회전", "围绕Z-轴旋转" },
		{ "Row mesh filter", "行のデータ結線の密度を取得または設定します。", "열 매쉬 필터", "行网状过滤器" },
		{ "Row number. If -1 then color applied to all row", "行番号を取得または設定します。-1を設定すると、すべての行に色が適用されます。", "열 번호. -1이면 모든 열에 색을 적용합니다", "行号。如果为-1则颜色应用到所有行" },
		{ "Scale of chart view", "グラフの表示域の伸縮比率を取得または設定します。", "차트 보기의 크기조절", "图表视图的缩放" },
		{ "Scale X-axis", "プロットキューブの X 軸方向の伸縮比率を取得または設定します。", "X-축 크기조절", "缩放X-轴" },
		{ "Scale Y-axis", "プロットキューブの Y 軸方向の伸縮比率を取得または設定します。", "Y-축 크기조절", "缩放Y-轴" },
		{ "Shaded bottom color", "影付き曲面の下部の色を取得または設定します。", "그림자 있는 하단 색상", "阴影底部颜色" },
		{ "Shaded top color", "影付き曲面の上部の色を取得または設定します。", "그림자 있는 상단 색상", "阴影顶部颜色" },
		{ "Size of point symbols depends on distance", "データ点のサイズを目視距離によって調整するかどうか取得または設定します。", "점 기호의 크기는 거리에 따라 달라집니다", "依赖距离的点符号的尺寸" },
		{ "Text rotation in 3D cube.", "3Dキューブにおけるテキストの回転方法を取得または設定します。", "3D 큐브 내 텍스트 회전", "文本旋转的3D立方体。" },
		{ "The origin of grid data.", "グリッドデータの起点を取得または設定します。", "그리드 데이터의 원점", "网格数据的原点。" },
		{ "The value representing a missing data value (a hole in the chart).", "欠損値を取得または設定します。", "빠진 데이터 값을 나타내는 값(차트 내 구멍).", "表示一个丢失数据值的值（在图表中表示为一个空洞）。" },
		{ "Value on axis for this label", "ラベルの軸上の値です。", "이 라벨의 축 위에 값", "这个标签上坐标轴的值" },
		{ "Vertical shift", "グラフの表示域の垂直方向の移動を取得または設定します。", "수직 이동", "垂直切换" },
		{ "Gets or sets the default location of the ChartArea.  Negative values will allow autopositioning.", "ChartArea のデフォルトの位置を取得または設定します。負数の場合、自動的に位置を設定します。", "ChartArea의 기본 위치를 가져오거나 설정합니다.  음수는 자동 배치를 의미합니다.", "获取或设置图表区的默认位置。负值将允许自动定位。" },
		{ "Gets or sets the default size of the ChartArea.  Negative values will allow autopositioning.", "ChartArea のデフォルトのサイズを取得または設定します。負数の場合、自動的にサイズを設定します。", "ChartArea의 기본 크기를 가져오거나 설정합니다.  음수는 자동 배치를 의미합니다.", "获取或设置图表区的默认尺寸。负值将允许自动定位。" },
		{ "Gets or sets the location of the ChartArea in chart control client coordinates.  Modifying this value will change LocationDefault.", "グラフコントロールのクライアント座標で、ChartArea の位置を取得または設定します。この値を変更すると LocationDefault が更新されます。", "차트 컨트롤 클라이언트 좌표 내 ChartArea의 위치를 가져오거나 설정합니다.  이 값을 변경하면 LocationDefault도 변경됩니다.", "获取或设置基于控件客户区坐标系的图表区域的位置。修改此值将改变LocationDefault." },
		{ "Gets or sets the size of the ChartArea in chart control client coordinates.  Modifying this value will change SizeDefault.", "グラフコントロールのクライアント座標で、ChartArea のサイズを取得または設定します。", "차트 컨트롤 클라이언트 좌표 내 ChartArea의 크기를 가져오거나 설정합니다.  이 값을 변경하면 SizeDefault도 변경됩니다.", "获取或设置基于控件客户区坐标系的图表区域的尺寸。改变此值将改变SizeDefault。" },
		{ "Gets or sets legend visibility.", "凡例を表示するかどうかを取得または設定します。", "기호 설명표의 가시성을 가져오거나 설정합니다. ", "获取或设置图例是否可见。" },
		{ "Gets or sets the Column of the data point to attach a label when the label AttachMethod property specifies DataIndex attachment and data layout is regular or irregular grid.", "ラベルの AttachMethod プロパティが DataIndex で、データレイアウトが標準または不規則グリッドのときに、データ点の列を取得または設定してラベルを添付します。", "라벨의 AttachMethod 속성이 DataIndex 첨부를 지정하고 데이터 레이아웃이 규칙 또는 불규칙 그리드 인 경우 라벨을 부착할 데이터 점의 Column을 가져오거나 설정합니다.", "获取或设置当标签的AttachMethod属性指定为DataIndex附件并且数据布局为规则或者不规则表格时，附加到标签的数据点的列。" },
		{ "Gets or sets the default location of the element in chart control client coordinates.", "グラフコントロールのクライアント座標で、要素のデフォルトの位置を取得または設定します。", "차트 컨트롤 클라이언트 좌표 내 요소의 기본 위치를 가져오거나 설정합니다.", "获取或设置基于客户区坐标的元素默认位置。" },
		{ "Gets or sets the default size of the element.", "グラフコントロールのクライアント座標で、要素のデフォルトのサイズを取得または設定します。", "요소의 기본 크기를 가져오거나 설정합니다.", "获取或设置元素的默认尺寸。" },
		{ "Gets or sets the element text.", "要素のテキストを取得または設定します。", "요소 텍스트를 가져오거나 설정합니다.", "获取或设置元素文本。" },
		{ "Gets or sets the element visibility.", "要素を表示するかどうかを取得または設定します。", "요소의 가시성을 가져오거나 설정합니다.", "获取或设置元素是否可见。" },
		{ "Gets or sets the frequency with which column mesh lines are drawn.", "列のデータ結線の密度を取得または設定します。", "행 매쉬 선이 그려지는 빈도를 가져오거나 설정합니다.", "获取或设置列的网格线绘制的频率。" },
		{ "Gets or sets the frequency with which row mesh lines are drawn.", "行のデータ結線の密度を取得または設定します。", "열 매쉬 선이 그려지는 빈도를 가져오거나 설정합니다.", "获取或设置行的网格线绘制的频率。" },
		{ "Gets or sets the LineStyle which specifies the color, pattern, and thickness of drop lines in scatter plots.", "散布図の垂線の色、パターン、および太さを指定します。", "분산형 제도 내 드롭 선의 색, 패턴, 두께를 지정하는 LineStyle을 가져오거나 설정합니다.", "获取或设置在散点图指定下游线上的颜色，图案和厚度的LineStyle。" },
		{ "Gets or sets the location of the element in chart control client coordinates.", "グラフコントロールのクライアント座標で、要素の位置を取得または設定します。", "차트 컨트롤 클라이언트 좌표 내 요소의 위치를 가져오거나 설정합니다.", "获取或设置基于控件客户区坐标系的元素的位置。" },
		{ "Gets or sets the point index of the data point to attach a label when the label AttachMethod property specifies DataIndex attachment and data layout specified is point layout.", "ラベルの AttachMethod プロパティが DataIndex で、データレイアウトがポイントのときに、データ点のポイントインデックスを取得または設定してラベルを添付します。", "라벨의 AttachMethod 속성이 DataIndex 첨부를 지정하고 데이터 레이아웃이 포인트 레이아웃 인 경우, 라벨을 부착할 데이터 점의 점 인덱스를 가져오거나 설정합니다.", "获取或设置当标签的AttachMethod属性指定为DataIndex附件并且数据布局为规则或者不规则表格时，附加到标签的数据点的点的索引。" },
		{ "Gets or sets the Row of the data point to attach a label when the label AttachMethod property specifies DataIndex attachment and data layout is regular or irregular grid.", "ラベルの AttachMethod プロパティが DataIndex で、データレイアウトが標準または不規則グリッドのときに、データ点の行を取得または設定してラベルを添付します。", "라벨의 AttachMethod 속성이 DataIndex 첨부를 지정하고 데이터 레이아웃이 규칙 또는 불규칙 그리드 인 경우 라벨을 부착할 데이터 점의 Row을 가져오거나 설정합니다.", "获取或设置当标签的AttachMethod属性指定为DataIndex附件并且数据布局为规则或者不规则表格时，附加到标签的数据点的行。" },
		{ "Gets or sets the series index of the data point to attach a label when the label AttachMethod property specifies DataIndex attachment and data layout specified is point layout.", "ラベルの AttachMethod プロパティが DataIndex で、データレイアウトがポイントのときに、データ点のデータセットインデックスを取得または設定してラベルを添付します。", "라벨의 AttachMethod 속성이 DataIndex 첨부를 지정하고 데이터 레이아웃이 점 레이아웃 인 경우, 라벨을 부착할 데이터 점의 시리즈 인덱스를 가져오거나 설정합니다.", "获取或设置当标签的AttachMethod属性指定为DataIndex附件并且数据布局为规则或者不规则表格时，附加到标签的数据点的系列索引。" },
		{ "Gets or sets the size of the element in chart control client coordinates.", "グラフコントロールのクライアント座標で、要素のサイズを取得または設定します。", "차트 컨트롤 클라이언트 좌표 내 요소의 크기를 가져오거나 설정합니다.", "获取或设置基于图表控件客户端坐标的元素尺寸。" },
		{ "Gets or sets the SymbolStyle which specifies the color, size, and shape of points in scatter plots.", "散布図のデータ点の色、サイズ、および形状を指定します。", "분산형 제도 내 점의 색, 크기, 모양을 지정하는 SymbolStyle을 가져오거나 설정합니다.", "获取或设置在散列图指定点的颜色，尺寸以及形状的SymbolStyle。" },
		{ "Gets or sets the X coordinate (data or client) when the label AttachMethod property specifies Coordinate or DataCoordinate attachment.", "ラベルの AttachMethod プロパティが Coordinate または DataCoordinate の場合、X 座標（データまたはクライアント）を取得または設定します。", "라벨 AttachMethod 속성이 Coordinate 또는 DataCoordinate 첨부를 지정할 경우, X 좌표(데이터 또는 클라이언트)를 가져오거나 설정합니다.", "获取或设置当标签AttachMethod属性指定Coordinate或者DataCoordinate附件时，X坐标值（数据或者客户区）。" },
		{ "Gets or sets the Y coordinate (data or client) when the label AttachMethod property specifies Coordinate or DataCoordinate attachment.", "ラベルの AttachMethod プロパティが Coordinate または DataCoordinate の場合、Y 座標（データまたはクライアント）を取得または設定します。", "라벨 AttachMethod 속성이 Coordinate 또는 DataCoordinate 첨부를 지정할 경우, Y 좌표(데이터 또는 클라이언트)를 가져오거나 설정합니다.", "获取或设置当标签AttachMethod属性指定Coordinate或者DataCoordinate附件时，Y坐标值（数据或者客户区）。" },
		{ "Gets or sets the Z data coordinate when the label AttachMethod property specifies DataCoordinate attachment.", "ラベルの AttachMethod プロパティが DataCoordinate の場合、Z 座標（データまたはクライアント）を取得または設定します。", "라벨 AttachMethod 속성이 DataCoordinate 첨부를 지정할 경우, Y 데이터 좌표를 가져오거나 설정합니다.", "获取或设置当标签AttachMethod属性指定DataCoordinate附件时，Z数据坐标值。" },
		{ "Gets or sets whether projected contours are to be drawn.", "等高線の投影を描画するかどうかを指定します。", "투영 윤곽이 그려지는지 여부를 가져오거나 설정합니다.", "获取或设置一个值，该值指示是否即将绘制投影的轮廓。" },
		{ "Gets or sets whether the chart is contoured.", "グラフを等高線で表示するかどうかを取得または設定します。", "차트가 윤곽이 있는지 여부를 가져오거나 설정합니다.", "获取或设置一个值，该值指示是否图表显示为轮廓。" },
		{ "Gets or sets whether the chart is zoned.", "グラフを領域区分で表示するかどうかを取得または設定します。", "차트가 영역화 되었는지 여부를 가져오거나 설정합니다.", "获取或设置一个值，该值指示是否图表分区显示。" },
		{ "Gets or sets whether the column mesh lines are to appear.", "列のデータ結線を表示するかどうかを指定します。", "행 매쉬 선이 나타나는지 여부를 가져오거나 설정합니다.", "获取或设置一个值，该值指示是否显示列的网格线。" },
		{ "Gets or sets whether the row mesh lines are to appear.", "行のデータ結線を表示するかどうかを指定します。", "열 매쉬 선이 나타나는지 여부를 가져오거나 설정합니다.", "获取或设置一个值，该值指示是否显示行的网格线。" },
		{ "Gets the legend style.", "凡例のスタイルを取得します。", "기호 설명표의 스타일을 가져옵니다.", "获取图例样式。" },
		{ "Gets the maximum X value of the chart data.", "グラフデータの最大の X 値を取得します。", "차트 데이터의 최대 X 값을 가져옵니다.", "获取图表数据的最大的X值。" },
		{ "Gets the maximum Y value of the chart data.", "グラフデータの最大の Y 値を取得します。", "차트 데이터의 최대 Y 값을 가져옵니다.", "获取图表数据的最大的Y值。" },
		{ "Gets the maximum Z value of the chart data.", "グラフデータの最大の Z 値を取得します。", "차트 데이터의 최대 Z 값을 가져옵니다.", "获取图表数据的最大的Z值。" },
		{ "Gets the minimum X value of the chart data.", "グラフデータの最小の X 値を取得します。", "차트 데이터의 최소 X 값을 가져옵니다.", "获取图表数据的最小的X值。" },
		{ "Gets the minimum Y value of the chart data.", "グラフデータの最小の Y 値を取得します。", "차트 데이터의 최소 Y 값을 가져옵니다.", "获取图表数据的最小的Y值。" },
		{ "Gets the minimum Z value of the chart data.", "グラフデータの最小の Z 値を取得します。", "차트 데이터의 최소 Z 값을 가져옵니다.", "获取图表数据的最小的Z值。" },
		{ "Gets the Style object of the label.", "ラベルの Style オブジェクトを取得します。", "라벨의 Style 객체를 가져옵니다.", "获取标签的Style对象。" },
		{ "Gets or sets the maximum number of iterations.", "繰り返しの最大数を取得または設定します。", "반복의 최대 회수를 가져오거나 설정합니다.", "获取或设置最大迭代次数。" },
		{ "Gets or sets the maximum offset distance in pixels from an associated point.", "関連付けられた点からの最大の相対距離をピクセル単位で取得または設定します。", "관련된 점으로부터의 최대 오프셋 거리를 픽셀로 가져오거나 설정합니다.", "获取或设置从相关联的点最大偏移距离（以像素为单位）。" },
		{ "Occurs when the chart has changed.", "グラフが変更されたときに発生します。", "차트를 변경할 때 발생합니다.", "当图表发生改变时触发。" },
		{ "Occurs before rendering the labels.", "ラベルが描画される前に発生します。", "라벨의 랜더링 전에 발생합니다.", "在呈现标签之前触发。" },
		{ "Gets or sets whether the x/y ratio for 2D projection is calculated automatically.", "2D 投影を自動的に計算する際に x/y 比率を調整するかどうかを取得または設定します。", "2D 투영의 x/y 비율이 자동으로 계산되는지 여부를 가져오거나 설정합니다.", "获取或设置一个值，该值指示是否二维投影x / y的比例为自动计算。" },
		{ "Gets or sets a value indicating whether to use anti-aliasing while rendering chart text (only).", "チャートのテキストを描画する際にアンチエイリアスを使用するかどうかを示す値を取得または設定します。", "차트 텍스트(만) 랜더링 시 안티 앨리어싱의 사용 여부를 나타내는 값을 가져오거나 설정합니다.", "获取或设置一个值，该值指示是否在呈现图表文本（仅在）时使用抗锯齿模式。" },
		{ "Gets or sets a value indicating whether to use anti-aliasing while rendering chart graphics (only).", "チャートのグラフィックを描画する際にアンチエイリアスを使用するかどうかを示す値を取得または設定します。", "차트 그래픽(만) 랜더링 시 안티 앨리어싱의 사용 여부를 나타내는 값을 가져오거나 설정합니다.", "获取或设置一个值，该值指示是否在呈现图表图形（仅在）时使用抗锯齿模式。" },
		{ "Gets or sets a value indicating whether to render the chart with grayscale instead of color.", "グラフをグレースケールで描画するかどうかを表す値を取得または設定します。", "차트를 색 대신 그레이 스케일로 랜더링 하는지 여부를 나타내는 값을 가져오거나 설정합니다.", "获取或设置一个值，该值指示是否使用灰度值而不是颜色值来呈现图表。" },
		{ "Gets the Interaction object.", "Interaction オブジェクトを取得します。", "Interaction 객체를 가져오거나 설정합니다.", "获取Interaction对象。" },
		{ "Gets the collection of actions.", "アクションのコレクションを取得します。", "작동의 모음을 가져오거나 설정합니다.", "获取动作的集合。" },
		{ "Gets or sets whether the chart interaction is enabled.", "グラフのインタラクティブ操作を有効にするかどうかを取得または設定します。", "차트 반복이 활성화 되었는지 여부를 가져오거나 설정합니다.", "获取或设置一个值，该值指示是否启用了图表交互。" },
		{ "Gets or sets whether the action is enabled.", "アクションが有効であるかどうかを取得または設定します。", "작동의 활성화 여부를 가져오거나 설정합니다.", "获取或设置一个值，该值指示是否该动作被启用。" },
		{ "Gets or sets the key character.", "押されたキーに対する文字を取得または設定します。", "키 문자를 가져오거나 설정합니다.", "获取或设置关键字符。" },
		{ "Gets or sets the key modifier.", "修飾キーを取得または設定します。", "키 변환자를 가져오거나 설정합니다.", "获取或设置功能键。" },
		{ "Gets or sets the mouse button that starts this action.", "アクションを実行するマウスボタンを取得または設定します。", "이 작동을 시작하는 마우스 버튼을 가져오거나 설정합니다.", "获取或设置启动该动作的鼠标按键。" },
		{ "Gets the name of the action.", "アクションの名前を取得します。", "이 작동의 이름을 가져오거나 설정합니다.", "获取动作的名称。" },
		{ "Gets or sets whether the annotation text is displayed vertically.  AnnoVerticalText allows some double byte characters to be rendered from top to bottom instead of left to right. For single byte characters AnnoVerticalText appears as rotated text, 90 degrees in the clockwise direction.", "軸ラベルを縦方向に表示するかどうかを取得または設定します。このプロパティをtrueに設定すると、2バイト文字を左から右方向ではなく上から下方向に描画することができます。1バイト文字では、縦方向のテキストは時計回りに90度回転したテキストとして表示されます。", "주석 텍스트가 세로로 표시되는지 여부를 가져오거나 설정합니다. AnnoVerticalText에서 일부 2 바이트 문자가 왼쪽에서 오른쪽 방향 대신에 상단에서 하단 방향으로 랜더링 되는 것도 허용됩니다. 1 바이트 문자에 대해서는, AnnoVerticalText가 시계방향으로 90 도 회전하는 회전 텍스트로 나타납니다.", "获取或设置一个值，该值指示是否注释文本垂直显示。AnnoVerticalText允许某些双字节字符呈现自上而下，而不是左到右。对于单字节字符AnnoVerticalText作为旋转的文本显示，在顺时针方向上的90度。" },
		{ "Gets or sets whether the label text is displayed vertically.  VerticalText allows some double byte characters to be rendered from top to bottom instead of left to right. For single byte characters VerticalText appears as rotated text, 90 degrees in the clockwise direction.", "ラベルを縦方向に表示するかどうかを取得または設定します。このプロパティをtrueに設定すると、2バイト文字を左から右方向ではなく上から下方向に描画することができます。1バイト文字では、縦方向のテキストは時計回りに90度回転したテキストとして表示されます。", "라벨 텍스트가 세로로 표시되는지 여부를 가져오거나 설정합니다. VerticalText에서 일부 2 바이트 문자가 왼쪽에서 오른쪽 방향 대신에 상단에서 하단 방향으로 랜더링 되는 것도 허용됩니다. 1 바이트 문자에 대해서는, VerticalText가 시계방향으로 90 도 회전하는 회전 텍스트로 나타납니다.", "获取或设置一个值，该值指示是否标签文本垂直显示。VerticalText允许某些双字节字符呈现自上而下，而不是左到右。对于单字节字符VerticalText作为旋转的文本显示，在顺时针方向上的90度。" },
		{ "Gets or sets whether text is displayed vertically.  VerticalText allows some double byte characters to be rendered from top to bottom instead of left to right. For single byte characters VerticalText appears as rotated text, 90 degrees in the clockwise direction.", "テキストを縦方向に表示するかどうかを取得または設定します。このプロパティをtrueに設定すると、2バイト文字を左から右方向ではなく上から下方向に描画することができます。1バイト文字では、縦方向のテキストは時計回りに90度回転したテキストとして表示されます。", "텍스트가 세로로 표시되는지 여부를 가져오거나 설정합니다. VerticalText에서 일부 2 바이트 문자가 왼쪽에서 오른쪽 방향 대신에 상단에서 하단 방향으로 랜더링 되는 것도 허용됩니다. 1 바이트 문자에 대해서는, VerticalText가 시계방향으로 90 도 회전하는 회전 텍스트로 나타납니다.", "获取或设置一个值，该值指示是否文本垂直显示。VerticalText允许某些双字节字符呈现自上而下，而不是左到右。对于单字节字符VerticalText作为旋转的文本显示，在顺时针方向上的90度。" },
		{ "Gets or sets the legend format string for numerical values.", "凡例の数値のための書式文字列を取得または設定します。", "숫자값을 위한 범례 형식 문자열을 가져오거나 설정 합니다.", "获取或设置图例数值格式字符串。" },
		{ "Gets or sets the separator between range values of a stepped legend.", "段状の凡例の範囲値の間の区切りを取得または設定します。", "단계별 범례의 범위 값 중 구분자를 가져오거나 설정합니다.", "获取或设置阶梯图例的范围值之间的分隔符。" },
		{ "Gets or sets the contour calculation method.", "等高線の計算方法を取得または設定します。", "윤곽 계산 매소드를 가져오거나 설정합니다.", "获取或设置等高线的计算方法。" },
	};

	/// <summary>
	/// Six category names, each one short English word or phrase. They populate only the categories
	/// Hashtable, one pair per row for the chosen language column.
	/// </summary>
	static readonly string[,] CategoryTable =
	{
		{ "Appearance", "表示", "외관", "外观" },
		{ "Behavior", "動作", "행동", "行为" },
		{ "Misc", "その他", "그 외", "杂项" },
		{ "Styles", "スタイル", "스타일", "样式" },
		{ "Titles", "タイトル", "제목", "标题" },
		{ "Version Information", "バージョン情報", "버전 정보", "版本信息" },
	};

	/// <summary>
	/// General UI text, messages and menu captions share this table and feed the strings Hashtable.
	/// Several keys carry leading or trailing spaces, such as " Click Apply button..." and "Chart
	/// Properties... ". Those spaces are part of the key, so a lookup without them misses.
	/// Placeholders such as {0} and {1} reappear in each translated cell. The file-filter row keeps
	/// its pipe-separated description and pattern pairs in every column. The rows that start with a
	/// comma have Korean and Chinese cells with no text, and those cells are added as they are.
	/// </summary>
	static readonly string[,] StringTable =
	{
		{ " Click Apply button to change data layout", " レイアウトの変更には更新が必要です", " 데이터 레이아웃을 변경하려면 적용 버튼을 클릭하십시오", " 单击应用按钮以改变数据布局" },
		{ ", 2D projection", ", 投影", "", "" },
		{ ", contoured", ", 等高線", "", "" },
		{ ", drop lines", ", 結線", "", "" },
		{ ", meshed", ", データ結線", "", "" },
		{ ", shaded", ", 陰影", "", "" },
		{ ", zoned", ", 領域区分", "", "" },
		{ "About {0}...", "{0} のバージョン情報...", "{0}에 관하여...", "关于{0}..." },
		{ "Apply", "更新", "적용", "应用" },
		{ "Array length must be ", "配列の大きさは次の大きさでなければなりません: ", "배열의 길이의 요구조건", "数组长度必须为" },
		{ "Array members must be different.", "配列のメンバは異なるものでなければなりません", "배열의 멤버는 달라야 합니다.", "数组成员必须各不相同。" },
		{ "Array members must have positive values", "配列のメンバは正値でなければなりません", "배열의 멤버는 양수 값이어야 합니다", "数组成员必须具有正数的值" },
		{ "Bar chart", "棒グラフ", "막대 차트", "条形图" },
		{ "BorderMulti needs an array with at least three values.", "BorderMulti は少なくとも３つの値を持つ配列が必要です", "BorderMulti는 최소 3개의 값을 가진 배열이어야 합니다.", "BorderMulti需要一个至少包含三个值的数组。" },
		{ "BorderMulti needs at least two levels", "BorderMulti は少なくとも２つのレベルが必要です", "BorderMulti는 최소 2개의 레벨이 필요합니다.", "BorderMulti至少需要两个级别" },
		{ "c1Chart3dVector", "c1Chart3dVector", "c1Chart3dVector", "c1Chart3dVector" },
		{ "Cannot return CompassEnum value for Center-Center", "中央揃えとして CompassEnum の値を返すことはできません", "Center-Center 값으로 CompassEnum을 반환할 수 없습니다", "无法返回Center-Center的CompassEnum的枚举值" },
		{ "Chart Properties... ", "グラフのプロパティ... ", "차트 속성...", "图表属性..." },
		{ "Chart3D Wizard", "グラフウィザード", "Chart3D 마법사", "Chart3D 向导" },
		{ "Chart3D Wizard... ", "グラフウィザード... ", "Chart3D 마법사...", "Chart3D 向导... " },
		{ "Chart3D xml files(*.chart3dxml)|*.chart3dxml|All files (*.*)|*.*", "Chart3D xml ファイル(*.chart3dxml)|*.chart3dxml|すべてのファイル(*.*)|*.*", "Chart3D xml 파일(*.chart3dxml)|*.chart3dxml|모든 파일 (*.*)|*.*", "Chart3D xml 文件(*.chart3dxml)|*.chart3dxml|所有文件 (*.*)|*.*" },
		{ "Current data will be lost. Continue?", "現在のデータは失われます。続行しますか？", "현재 데이터를 잃을 것 입니다. 계속할까요?", "当前数据将丢失。是否继续？" },
		{ "Current layout is irregular grid.", "現在のレイアウトは不規則グリッドです。", "현재 레이아웃은 불규칙 그리드 입니다.", "当前布局为不规则网格。" },
		{ "Current layout is point.", "現在のレイアウトはポイントです。", "현재 레이아웃은 점 입니다.", "当前布局为点。" },
		{ "Current layout is regular grid.", "現在のレイアウトは標準グリッドです。", "현재 레이아웃은 규칙 그리드 입니다.", "当前布局为规则网格。" },
		{ "Finish", "完了", "마침", "完成" },
		{ "ImageFormat not supported", "サポートされないイメージフォーマットです", "ImageFormat은 지원되지 않습니다", "不支持ImageFormat" },
		{ "Incompatible attribute value for", "互換性が無い属性値です", "호환되지 않는 속성값", "不兼容的属性值" },
		{ "Invalid attribute name", "属性名が無効です", "잘못된 속성 이름", "无效的属性名称" },
		{ "Invalid context", "無効なコンテキストです", "잘못된 컨텍스트", "无效的上下文" },
		{ "Invalid data file.", "データ形式が無効です", "잘못된 데이터 파일", "无效的数据文件。" },
		{ "Invalid name", "無効な名前です", "잘못된 이름", "无效的名称" },
		{ "Invalid parent style", "親のスタイルが無効です", "잘못된 부모 스타일", "无效的父样式" },
		{ "InvalidDate", "無効な日付です", "InvalidDate", "无效的日期" },
		{ "Load chart description from file", "グラフの詳細をファイルから読み込む", "파일에서 차트 설명 로딩", "自文件加载图表的描述" },
		{ "Load Chart... ", "グラフの読み込み... ", "차트 로딩...", "加载图表... " },
		{ "Minimal angle should be positive", "角度の最小値は正値でなければなりません", "최소 각은 양수 이어야 합니다", "最小的角度应该是正值" },
		{ "Next >", "次へ >", "다음 >", "下一个 >" },
		{ "not defined", "未定義", "정의되어 있지 않음", "未定义" },
		{ "Reset Chart...", "グラフのリセット...", "차트 재정의...", "重置图表..." },
		{ "Reset To Default Chart...", "デフォルト設定へリセット...", "기본 차트로 재정의", "重置为默认图表..." },
		{ "Save chart description to file", "グラフの詳細をファイルへ保存", "차트 설명을 파일에 저장", "保存图表的描述至文件" },
		{ "Save Chart... ", "グラフの保存... ", "차트 저장...", "保存图表..." },
		{ "Scatter chart", "散布図", "분산 차트", "分散图表" },
		{ "Style", "スタイル", "스타일", "样式" },
		{ "Surface chart", "曲面グラフ", "표면 차트", "曲面图" },
		{ "Update License File... ", "ライセンスファイルの更新... ", "라이선스 파일 업데이트 중...", "更新License文件..." },
		{ "Use Grid layout when the X- coordinates of each point and the Y-coordinates of each point are always the same distance apart.", "それぞれのポイントの X 座標と Y 座標が等間隔の場合、標準グリッドを使用してください。", "각 점의 X-좌표와 각 점의 Y-좌표가 항상 같은 거리로 떨어져 있을 때는 그리드 레이아웃을 사용하십시오.", "使用网格布局时的X坐标的各点和每个点的Y坐标总是相同的相隔距离。" },
		{ "Use Irregular Grid layout when the X- coordinates of each point or the Y-coordinates of each point are not the same distance apart.", "それぞれのポイントの X 座標と Y 座標が等間隔でない場合、不規則グリッドを使用してください。", "각 점의 X-좌표와 각 점의 Y-좌표가 같은 거리로 떨어져 있지 않을 때는 불규칙 그리드 레이아웃을 사용하십시오.", "当每一个点的X坐标值或者每一个点的Y坐标值是不一样的间隔距离时，使用不规则网格。" },
		{ "Use Point Layout for scatter plots when you want to chart multiple series of points.", "複数のデータセットが必要な場合、散布図グラフのポイントレイアウトを使用してください。", "점의 다중 시리즈를 차트화 하고 싶을 경우 분산 점에 대한 점 레이아웃을 사용하십시오.", "当你期望用图表展示多个系列点时，使用散点图点布局。" },
		{ "Warning", "注意", "경고", "警告" },
		{ "This image was generated\nby a BETA version\nof VelteNor C1Chart", "このイメージは、\nベータ版の C1Chart を\n使用して作成されました", "VelteNor C1Chart의\nBETA 버전에 의해 \n이미지가 생성되었습니다\n", "该图片由VelteNor C1Chart的\nBETA版本生成。" },
		{ "This image was generated\nby an evaluation version\nof VelteNor C1Chart", "This image was generatedこのイメージは、\n評価版の C1Chart を\n使用して作成されました", "VelteNor C1Chart의\n평가 버전에 의해 \n이미지가 생성되었습니다\n", "该图片由VelteNor C1Chart的\n评估版本生成。" },
		{ "Bar", "棒グラフ", "막대", "条形" },
		{ "Scatter", "散布図", "분산", "分散" },
		{ "Surface", "曲面グラフ", "표면", "曲面" },
		{ "Open toolbar", "ツールバーを開く", "도구모음 열기", "打开工具栏" },
		{ "Close toolbar", "ツールバーを閉じる", "도구모음 닫기", "关闭工具栏" },
		{ "Chart type", "グラフの種類", "차트 유형", "图表类型" },
		{ "Chart sub-type", "形式", "차트 하위 유형", "图表子类型" },
		{ "Layout", "レイアウト", "레이아웃", "布局" },
		{ "Font", "フォント", "글꼴", "字体" },
		{ "Background", "背景", "배경", "背景" },
		{ "Border", "境界線", "경계", "边框" },
		{ "Header", "ヘッダ", "머리글", "标头" },
		{ "Footer", "フッタ", "바닥글 ", "页脚" },
		{ "Legend", "凡例", "기호 설명표", "图例" },
		{ "North", "北", "북", "北" },
		{ "South", "南", "남", "南" },
		{ "West", "西", "서", "西" },
		{ "East", "東", "동", "东" },
		{ "ChartArea", "グラフ領域", "ChartArea", "图表区域" },
		{ "Click to edit text", "文字列を編集するにはクリックしてください", "텍스트를 편집하려면 클릭하십시오", "单击以编辑文本" },
		{ "Sample border", "境界線のサンプル", "단순 경계", "示例边框" },
		{ "ChartType", "グラフの種類", "ChartType", "图表类型" },
		{ "Wizard...", "ウィザード...", "마법사...", "向导..." },
		{ "Properties...", "プロパティ...", "속성...", "属性..." },
		{ "Enable Smart Designer", "スマートデザイナを有効にする", "스마트 디자이너 활성화", "启用智能设计器" },
		{ "Enables Smart Designer", "スマートデザイナを有効にする", "스마트 디자이너 활성화", "启用智能设计器" },
		{ "Columns: {1}  Rows: {0}", "列: {1}  行: {0}", "행: {1} 열: {0}", "列：{1} 行：{0}" },
		{ "Save Chart Template... ", "グラフテンプレートの保存... ", "차트 템플릿 저장... ", "保存图表模板... " },
		{ "Load Chart Template... ", "グラフテンプレートの読み込み... ", "차트 템플릿 로드... ", "读取图表模板... " },
	};

	// BorderPickerForm
	static readonly string[,] BorderPickerTable =
	{
		{ "Color", "色", "색", "颜色" },
		{ "Type", "種類", "유형", "类型" },
		{ "Thickness", "太さ", "두께", "粗细" },
		{ "Sample border", "境界線サンプル", "단순 경계", "示例边框" },
		{ "Same rounding for all corners", "すべてのコーナーを等しく丸める", "모든 모서리에 대한 동일한 둥글림", "各个角使用相同的圆角" },
		{ "Rounding", "丸角", "둥글림", "倒圆" },
	};

	// ColorPickerForm
	static readonly string[,] ColorPickerTable =
	{
		{ "System", "システム", "시스템", "系统" },
		{ "Web", "Web", "웹", "网页" },
		{ "Custom", "カスタム", "사용자 지정", "自定义" },
		{ "Selected color:", "色の選択:", "색 선택:", "选中颜色：" },
		{ "A:", "A:", "A:", "A:" },
		{ "G:", "G:", "G:", "G:" },
		{ "B:", "B:", "B:", "B:" },
		{ "R:", "R:", "R:", "R:" },
	};

	// FillPickerForm
	static readonly string[,] FillPickerTable =
	{
		{ "Simple", "シンプル", "단순 ", "简单" },
		{ "Gradient", "グラデーション", "그라디언트", "渐变" },
		{ "Pattern", "パターン", "패턴", "样式" },
		{ "Color1", "色１", "색1", "颜色1" },
		{ "Color2", "色２", "색2", "颜色2" },
		{ "Swap", "交換", "교환", "交换" },
		{ "Opaque", "不透明", "불투명", "不透明" },
	};

	// Chart3DWizard
	static readonly string[,] WizardTable =
	{
		{ "3D-View", "3D 表示", "3D-뷰 ", "3D-视图" },
		{ "< Back", "< 戻る", "< 뒤로", "< 前一个" },
		{ "Apply", "更新", "적용", "应用" },
		{ "Cancel", "キャンセル", "취소", "取消" },
		{ "Chart sub-type:", "形式：", "차트 하위 유형:", "图表子类型:" },
		{ "Chart type:", "グラフの種類：", "차트 유형:", "图表类型:" },
		{ "Chart3D Properties", "グラフのプロパティ", "Chart3D 속성", "Chart3D属性" },
		{ "Contour", "等高線", "윤곽", "等高线" },
		{ "Data layout", "データレイアウト", "데이터 레이아웃 ", "数据布局" },
		{ "Data", "データ", "데이터", "数据" },
		{ "Gallery", "グラフ種", "갤러리", "库" },
		{ "Irregular Grid", "不規則グリッド", "불규칙 그리드   ", "不规则网格" },
		{ "NumLevels", "等高レベル", "NumLevels", "NumLevels" },
		{ "OK", "OK", "확인", "确认" },
		{ "On", "有効", "켜짐", "On" },
		{ "Perspective", "奥行き", "투영   ", "透视" },
		{ "Point(scatter chart)", "ポイント（散布図）", "점(분산 차트)", "点（散点图图表）" },
		{ "Regular Grid", "標準グリッド", "규칙 그리드", "规则网格" },
		{ "Reset", "リセット", "재설정", "重置" },
		{ "Scale", "伸縮比率", "스케일", "比例" },
		{ "Use Grid layout when the X- coordinates of each point and the Y-coordinates of each point are always the same distance apart.", "それぞれのポイントの X-座標と Y-座標が等間隔の場合、標準グリッドを使用してください。", "각 점의 X-좌표와 각 점의 Y-좌표가 항상 같은 거리로 떨어져 있을 때는 그리드 레이아웃을 사용하십시오.", "使用网格布局时的X坐标的各点和每个点的Y坐标总是相同的相隔距离。" },
		{ "X", "X", "X", "X" },
		{ "Y", "Y", "Y", "Y" },
	};

	// FloatArray2DEditorForm
	static readonly string[,] ArrayEditorTable =
	{
		{ "Cancel", "キャンセル", "취소", "取消" },
		{ "Col/Row", "列/行", "행/열", "列/行" },
		{ "Ok", "OK", "확인", "确认" },
		{ "Single [,] Array Editor", "配列エディタ", "단독 [,] 배열 편집기", "单[，]数组编辑器" },
		{ "Values", "値", "값", "值" },
	};
}
