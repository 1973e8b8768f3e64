/*
 * Holds style data parsed from a vector-tile style document. MvtStyleFunction collects stops, each
 * tagged either with a zoom number or with a property name and value. At construction it picks the
 * one stop list that matches its value kind, and every add method converts its input to that kind
 * before appending. MvtStyleLayer reads one layer entry from JSON into plain fields and can render
 * them as CRLF-separated text. Both classes own objects that their Destroy methods free.
 */
using System;



using LorlaRel.RENNORIX;

namespace Internal
{
	/// <summary>
	/// Only one of the three stop lists is ever created, so callers should read the list that
	/// matches the kind passed to the constructor.
	/// </summary>
	internal class MvtStyleFunction
	{
	    /// <summary>
	    /// Fixed in the constructor and checked by every add method, so the kind never changes
	    /// after creation.
	    /// </summary>
	    private O8I valueType;
        public LorlaRel.RTL.TList<b84<LorlaRel.RENNORIX.DRAROVEL_Color>> ColorStops;
        public LorlaRel.RTL.TList<b84<float>> NumberStops;
        public LorlaRel.RTL.TList<b84<string>> TextStops;
        /// <summary>
        /// Defaults to 1 unless the two-argument constructor or AddZoomStops sets it.
        /// </summary>
        public double Base;
		public MvtStyleFunction(O8I kind)
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
            mbd.rbKt();
            valueType = kind;
            // Kinds not named below create no list, and every add call on such an instance falls
            // through its switch and does nothing.
            switch (valueType)
            {
                case O8I.FN7C:
                    ColorStops = new LorlaRel.RTL.TList<b84<LorlaRel.RENNORIX.DRAROVEL_Color>>();
                    break;
                case O8I.DN7W:
                case O8I.ZN70:
                    NumberStops = new LorlaRel.RTL.TList<b84<float>>();
                    break;
                case O8I.mN77:
                    TextStops = new LorlaRel.RTL.TList<b84<string>>();
                    break;
            }
            Base = 1;
        }

        /// <summary>
        /// Same list selection as the one-argument constructor, but the caller supplies the base.
        /// </summary>
        public MvtStyleFunction(O8I kind, double baseValue)
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
            mbd.rbKt();
            valueType = kind;
            switch (valueType)
            {
                case O8I.FN7C:
                    ColorStops = new LorlaRel.RTL.TList<b84<LorlaRel.RENNORIX.DRAROVEL_Color>>();
                    break;
                case O8I.DN7W:
                case O8I.ZN70:
                    NumberStops = new LorlaRel.RTL.TList<b84<float>>();
                    break;
                case O8I.mN77:
                    TextStops = new LorlaRel.RTL.TList<b84<string>>();
                    break;
            }
            Base = baseValue;
        }

        /// <summary>
        /// Frees all three lists, including the two that were never created. Each value goes
        /// through an object local because FreeObject takes it by reference, and the result is cast
        /// back into the field.
        /// </summary>
        public virtual void Destroy()
        {
            object obj;
            obj = ColorStops;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            ColorStops = (LorlaRel.RTL.TList<b84<LorlaRel.RENNORIX.DRAROVEL_Color>>)obj;
            obj = NumberStops;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            NumberStops = (LorlaRel.RTL.TList<b84<float>>)obj;
            obj = TextStops;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            TextStops = (LorlaRel.RTL.TList<b84<string>>)obj;
        }

		/// <summary>
		/// The property name and value tag the stop, and the colour is converted to the instance's
		/// kind before storing.
		/// </summary>
		public void AddPropertyColor( string property, string value, LorlaRel.RENNORIX.DRAROVEL_Color color)
        {
            switch (valueType)
            {
                case O8I.FN7C:
                    ColorStops.Add(new b84<LorlaRel.RENNORIX.DRAROVEL_Color>(property, value, color));
                    break;
                case O8I.DN7W:
                case O8I.ZN70:
                    // The packed ARGB integer is stored as a float, not as a colour component.
                    NumberStops.Add(new b84<float>(property, value, color.ARGB));
                    break;
                case O8I.mN77:
                    // The packed colour becomes an 8-digit hex string, so leading zeros are kept.
                    TextStops.Add(new b84<string>(property, value, LorlaRel.RTL.__Global.IntToHex((int)color.ToARGB() , 8)));
                    break;
            }
        }

		public void AddPropertyNumber( string property,  string value,  float number)
        {
            switch (valueType)
            {
                case O8I.FN7C:
                    // The number is rounded, cast to uint and read as ABGR. For example, 255.6
                    // rounds to 256 before the cast.
                    ColorStops.Add(new b84<LorlaRel.RENNORIX.DRAROVEL_Color>(property, value, LorlaRel.RENNORIX.DRAROVEL_Color.FromABGR((uint)LorlaRel.RTL.__Global.RoundS(number))));
                    break;
                case O8I.DN7W:
                case O8I.ZN70:
                    NumberStops.Add(new b84<float>(property, value, number));
                    break;
                case O8I.mN77:
                    TextStops.Add(new b84<string>(property, value, LorlaRel.RTL.__Global.DotFloatToStr(number)));
                    break;
            }
        }

		public void AddPropertyText( string property,  string value,  string text)
        {
            switch (valueType)
            {
                case O8I.FN7C:
                    // The text goes through R8Y.UNxJ to become a colour.
                    ColorStops.Add(new b84<LorlaRel.RENNORIX.DRAROVEL_Color>(property, value, R8Y.UNxJ(text)));
                    break;
                case O8I.DN7W:
                case O8I.ZN70:
                    // The text is parsed to a double and then narrowed to float.
                    NumberStops.Add(new b84<float>(property, value, (float)LorlaRel.RTL.__Global.DotStrToFloat(text)));
                    break;
                case O8I.mN77:
                    TextStops.Add(new b84<string>(property, value, text));
                    break;
            }
        }

		/// <summary>
		/// Same conversions as AddPropertyColor, but the stop is tagged with a zoom instead of a
		/// property and value.
		/// </summary>
		public void AddZoomColor( int zoom,  LorlaRel.RENNORIX.DRAROVEL_Color color)
        {
            switch (valueType)
            {
                case O8I.FN7C:
                    ColorStops.Add(new b84<LorlaRel.RENNORIX.DRAROVEL_Color>(zoom, color));
                    break;
                case O8I.DN7W:
                case O8I.ZN70:
                    NumberStops.Add(new b84<float>(zoom, color.ARGB));
                    break;
                case O8I.mN77:
                    TextStops.Add(new b84<string>(zoom, LorlaRel.RTL.__Global.IntToHex((int)color.ToARGB(), 8)));
                    break;
            }
        }

		/// <summary>
		/// Same conversions as AddPropertyNumber, keyed by zoom.
		/// </summary>
		public void AddZoomNumber( int zoom,  float number)
        {
            switch (valueType)
            {
                case O8I.FN7C:
                    ColorStops.Add(new b84<LorlaRel.RENNORIX.DRAROVEL_Color>(zoom, LorlaRel.RENNORIX.DRAROVEL_Color.FromABGR((uint)LorlaRel.RTL.__Global.RoundS(number))));
                    break;
                case O8I.DN7W:
                case O8I.ZN70:
                    NumberStops.Add(new b84<float>(zoom, number));
                    break;
                case O8I.mN77:
                    TextStops.Add(new b84<string>(zoom, LorlaRel.RTL.__Global.DotFloatToStr(number)));
                    break;
            }
        }

		/// <summary>
		/// Same conversions as AddPropertyText, keyed by zoom.
		/// </summary>
		public void AddZoomText( int zoom,  string text)
        {
            switch (valueType)
            {
                case O8I.FN7C:
                    ColorStops.Add(new b84<LorlaRel.RENNORIX.DRAROVEL_Color>(zoom, R8Y.UNxJ(text)));
                    break;
                case O8I.DN7W:
                case O8I.ZN70:
                    NumberStops.Add(new b84<float>(zoom, (float)LorlaRel.RTL.__Global.DotStrToFloat(text)));
                    break;
                case O8I.mN77:
                    TextStops.Add(new b84<string>(zoom, text));
                    break;
            }
        }

		/// <summary>
		/// Copies every stop of source into this instance, adding zoom to each copy and carrying
		/// over its three stored fields. The source's Base overwrites this one. The list to copy
		/// from and the list to append to are both chosen by the source's kind, not this
		/// instance's.
		/// </summary>
		public void AddZoomStops( int zoom,  MvtStyleFunction source)
        {
            Base = source.Base;
            switch (source.valueType)
            {
                case O8I.FN7C:
                    // A source whose matching list was never created, or has already been freed,
                    // contributes nothing.
                    if (source.ColorStops != null)
                    {
                        var _enum1 = source.ColorStops.GetEnumerator();
                        try
                        {
                            while (_enum1.MoveNext())
                            {
                                var stop = _enum1.Current;
                                ColorStops.Add(new b84<LorlaRel.RENNORIX.DRAROVEL_Color>(zoom, stop.MN7b, stop.FN7g, stop.CN7A));
                            }
                        }
                        finally
                        {
                            _enum1.Dispose();
                        }
                    }
                    break;
                case O8I.DN7W:
                case O8I.ZN70:
                    if (source.NumberStops != null)
                    {
                        var _enum2 = source.NumberStops.GetEnumerator();
                        try
                        {
                            while (_enum2.MoveNext())
                            {
                                var stop = _enum2.Current;
                                NumberStops.Add(new b84<float>(zoom, stop.MN7b, stop.FN7g, stop.CN7A));
                            }
                        }
                        finally
                        {
                            _enum2.Dispose();
                        }
                    }
                    break;
                case O8I.mN77:
                    if (source.TextStops != null)
                    {
                        var _enum3 = source.TextStops.GetEnumerator();
                        try
                        {
                            while (_enum3.MoveNext())
                            {
                                var stop = _enum3.Current;
                                TextStops.Add(new b84<string>(zoom, stop.MN7b, stop.FN7g, stop.CN7A));
                            }
                        }
                        finally
                        {
                            _enum3.Dispose();
                        }
                    }
                    break;
            }
        }
	}

    /// <summary>
    /// The Parse method fills these fields from one layer object, and Describe renders them.
    /// </summary>
    internal class MvtStyleLayer
	{
		public string Id;

		public v8n LayerType;

		public string SourceLayer;

		/// <summary>
		/// Stays -1 unless Parse finds a minzoom value, so -1 marks "not given". MaxLevel follows
		/// the same rule.
		/// </summary>
		public int MinLevel;

        public int MaxLevel;

		public bool Visible;

		public string Query;

		/// <summary>
		/// Created in the constructor and owned by the layer, which frees it in Destroy.
		/// </summary>
		public s8l Paint;

		public MvtStyleLayer()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
            mbd.rbKt();
            Id = "";

			SourceLayer = "";

			MinLevel = -1;

			MaxLevel = -1;

			Visible = true;

			Query = "";

			Paint = new s8l();
        }

        public virtual void Destroy()
        {
            object obj;
            obj = Paint;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            Paint = (s8l)obj;
        }

        /// <summary>
        /// Builds one CRLF-terminated line per field.
        /// </summary>
        public string Describe()
		{
			string Result;
			Result = "Id: " + Id + "\r\nSource: " + SourceLayer + "\r\n";
			// Background layers have no case here, so their description has no "Type:" line.
			switch (LayerType)
			{
				case v8n.FN7C :
				{
					Result += "Type: Fill\r\n";
					break;
				}
				case v8n.DN7W :
				{
					Result += "Type: Line\r\n";
					break;
				}
				case v8n.ZN70 :
				{
					Result += "Type: Symbol\r\n";
					break;
				}
			}
			Result += "Visible: " + LorlaRel.RTL.__Global.BoolToStr(Visible, true) + "\r\n";
			Result = Result + "Min:Max level: " + MinLevel.ToString() + " : " + MaxLevel.ToString() + "\r\n";
			// The Query line is written only when the query is non-empty.
			if (!LorlaRel.RTL.__Global.IsStringEmpty(Query))
			{
				Result = Result + "Query: " + Query + "\r\n";
			}
			// The paint object's own text is appended last.
			Result += Paint.jN7s();
			return Result;
		}

		/// <summary>
		/// Reads one layer's JSON object into the fields. Values that are missing keep what the
		/// constructor or an earlier parse set.
		/// </summary>
		public void Parse(LorlaRel.RENNORIX.DRAROVEL_JSONObject json)
		{
			string s;
			double d;
			Id = json.GetValue<string>("id");
			// Without a "type" key the method returns at once, so the source layer, zoom limits
			// and visibility are not read.
			if (!json.TryGetValue<string>("type", out s))
			{
				return ;
			}
			// A type string other than these four leaves LayerType unchanged, but parsing still
			// continues.
			if (s == "fill")
			{
				LayerType = v8n.FN7C;
			}
			else
			{
				if (s == "line")
				{
					LayerType = v8n.DN7W;
				}
				else
				{
					if (s == "symbol")
					{
						LayerType = v8n.ZN70;
					}
					else
					{
						if (s == "background")
						{
							LayerType = v8n.mN77;
						}
					}
				}
			}
			s = "";
			if (json.TryGetValue<string>("source-layer", out s))
			{
				SourceLayer = s;
			}
			d = -1;
			// Zoom values are rounded to the nearest integer; for example, 4.6 becomes level 5.
			if (json.TryGetValue<double>("minzoom", out d))
			{
				MinLevel = (int)LorlaRel.RTL.__Global.RoundS(d);
			}
			d = -1;
			if (json.TryGetValue<double>("maxzoom", out d))
			{
				MaxLevel = (int)LorlaRel.RTL.__Global.RoundS(d);
			}
			// Only the exact string "none" hides the layer. Any other value, or a missing key,
			// makes it visible.
			if (json.TryGetValue<string>("visibility", out s))
			{
				Visible = s != "none";
			}
			else
			{
				Visible = true;
			}
		}
	}
}
