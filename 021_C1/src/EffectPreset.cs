/// <summary>
/// Holds a named array of effect parameter values plus an Enabled flag that is kept in step with
/// one slot of that array, the slot SmartPainter.GetParameterIndex("Enabled") reports. Setting
/// Values reads the flag out of that slot, and reading Values writes the current flag back into it.
/// A lazily built static table of presets, all named "default", lets FindPreset map a value array
/// back to the index of the first preset that matches it.
/// </summary>
internal class EffectPreset
{
	private string name = "";
	private float[] values;
	private string description = "";
	private bool enabled;
	private bool invert;
	private static EffectPreset[] presets;
	public EffectPreset(string name, float[] values)
	{
		this.name = name;
		this.Values = values;
	}
	public string Name
	{
		get
		{
			return this.name;
		}
		set
		{
			this.name = value;
		}
	}
	public string Description
	{
		get
		{
			return this.description;
		}
		set
		{
			this.description = value;
		}
	}
	public float[] Values
	{
		get
		{
			int index = C1.Util.VisualEffects.SmartPainter.GetParameterIndex("Enabled");
			// The slot is touched only when an array is present and the index is below its length;
			// otherwise the array is returned as it is.
			if (this.values != null && index < this.values.Length)
			{
				// The getter changes the stored array itself, so any caller holding the same array
				// sees the slot overwritten with 1 or 0.
				this.values[index] = (this.Enabled ? 1f : 0f);
			}
			return this.values;
		}
		set
		{
			this.values = value;
			int index = C1.Util.VisualEffects.SmartPainter.GetParameterIndex("Enabled");
			if (this.values != null && index < this.values.Length)
			{
				// Any positive value turns the flag on. A value of 0.5 gives true, and a later
				// read of Values writes 1 back into that slot; 0 or a negative value gives false.
				this.Enabled = (this.values[index] > 0f);
			}
		}
	}
	public bool Enabled
	{
		get
		{
			return this.enabled;
		}
		set
		{
			this.enabled = value;
		}
	}
	public bool Invert
	{
		get
		{
			return this.invert;
		}
		set
		{
			this.invert = value;
		}
	}
	public static EffectPreset[] Presets
	{
		get
		{
			if (EffectPreset.presets == null)
			{
				// The table is built on first access and cached in the static field. Each preset
				// has nine values, and the same instances are returned on every call, so edits to
				// an entry persist.
				EffectPreset.presets = new EffectPreset[]
				{
					new EffectPreset("default", new float[]
					{
						45f,
						1f,
						0.6f,
						0.1f,
						0.5f,
						0.9f,
						0f,
						0f,
						0.15f
					}),
					new EffectPreset("default", new float[]
					{
						0f,
						1f,
						0.6f,
						0.2f,
						0.5f,
						0.9f,
						0f,
						1f,
						0.15f
					}),
					new EffectPreset("default", new float[]
					{
						45f,
						0.33f,
						0.6f,
						0.3f,
						0.5f,
						0.9f,
						0f,
						2f,
						0.15f
					}),
					new EffectPreset("default", new float[]
					{
						90f,
						1f,
						0.6f,
						0.2f,
						0.5f,
						0.9f,
						0f,
						0f,
						0.15f
					}),
					new EffectPreset("default", new float[]
					{
						90f,
						1f,
						0.6f,
						0.9f,
						0.5f,
						0.9f,
						0f,
						1f,
						0.15f
					}),
					new EffectPreset("default", new float[]
					{
						0f,
						1f,
						0.6f,
						0.2f,
						0.5f,
						0.8f,
						0f,
						1f,
						0f
					}),
					new EffectPreset("default", new float[]
					{
						90f,
						0.2f,
						0.6f,
						0.5f,
						0.5f,
						0.9f,
						0f,
						1f,
						0.15f
					}),
					new EffectPreset("default", new float[]
					{
						80f,
						1f,
						0.6f,
						0.3f,
						0.5f,
						0.9f,
						0f,
						2f,
						0.15f
					}),
					new EffectPreset("default", new float[]
					{
						45f,
						1f,
						0.6f,
						0.9f,
						0.5f,
						0.9f,
						2f,
						1f,
						0.15f
					}),
					new EffectPreset("default", new float[]
					{
						45f,
						1f,
						0.6f,
						0.9f,
						0.2f,
						0.9f,
						1f,
						0f,
						0.15f
					}),
					new EffectPreset("default", new float[]
					{
						45f,
						1f,
						0f,
						0.9f,
						0.05f,
						0.9f,
						1f,
						0f,
						0.15f
					}),
					new EffectPreset("default", new float[]
					{
						180f,
						0.3f,
						0.6f,
						0.49f,
						0.5f,
						0.3f,
						0f,
						1f,
						0.1f
					}),
					new EffectPreset("default", new float[]
					{
						45f,
						1f,
						0f,
						0.28f,
						0.16f,
						0.55f,
						1f,
						2f,
						0.15f
					}),
					new EffectPreset("default", new float[]
					{
						45f,
						1f,
						0.6f,
						0.1f,
						0.5f,
						0.9f,
						1f,
						2f,
						0.15f
					}),
					new EffectPreset("default", new float[]
					{
						45f,
						1f,
						0f,
						0.67f,
						0.59f,
						0.9f,
						1f,
						2f,
						0.15f
					}),
					new EffectPreset("default", new float[]
					{
						45f,
						1f,
						1f,
						0.67f,
						1f,
						0.7f,
						1f,
						1f,
						0.15f
					}),
					new EffectPreset("default", new float[]
					{
						0f,
						1f,
						0.6f,
						0.9f,
						0.5f,
						0.9f,
						2f,
						1f,
						0.15f
					}),
					new EffectPreset("default", new float[]
					{
						88.13232f,
						0.5f,
						0.6f,
						0.5f,
						0.5f,
						0.66f,
						0f,
						1f,
						0.15f
					}),
					new EffectPreset("default", new float[]
					{
						45f,
						0.74f,
						0.6f,
						0.5f,
						0.5f,
						0.5f,
						0f,
						2f,
						0.15f
					}),
					new EffectPreset("default", new float[]
					{
						45f,
						1f,
						0.33f,
						0.44f,
						1f,
						0.71f,
						1f,
						1f,
						0.15f
					})
				};
			}
			return EffectPreset.presets;
		}
	}
	public static int FindPreset(float[] values)
	{
		EffectPreset[] array = EffectPreset.Presets;
		// Arrays shorter than the first preset return -1 without any comparison. Longer arrays are
		// compared only up to the preset's length.
		if (values.Length >= array[0].values.Length)
		{
			for (int index = 0; index < array.Length; index++)
			{
				// Reads the raw field rather than Values, so the Enabled slot is compared as it
				// was stored, not refreshed from the flag.
				float[] presetValues = array[index].values;
				bool match = true;
				int i = 0;
				while (i < presetValues.Length && match)
				{
					// Uses exact float equality, and the first preset whose values all match wins;
					// an array equal to the second preset returns 1.
					match = (presetValues[i] == values[i]);
					i++;
				}
				if (match)
				{
					return index;
				}
			}
		}
		return -1;
	}
}
