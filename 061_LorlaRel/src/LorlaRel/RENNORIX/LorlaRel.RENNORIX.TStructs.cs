/*
 * Holds small reference-type wrappers that box a point, a 3D point, an arbitrary value or a field
 * index with its value into objects. It also holds a progress stage for busy events. The stage
 * derives a completion fraction from PosValue and EndValue. From that fraction and the ticks
 * elapsed since construction it estimates the remaining time. It also throttles how often a
 * progress event should be raised.
 */
using System;
using System.Linq;

namespace LorlaRel.RENNORIX
{
	using LorlaRel.RTL;

	internal class T_Point
	{
		public DRAROVEL_Point FValue;

		public T_Point(DRAROVEL_Point _value)
		{
			FValue.X = _value.X;
			FValue.Y = _value.Y;
		}
	}

	internal class T_Point3D
	{
		public DRAROVEL_Point3D FValue;

		public T_Point3D(DRAROVEL_Point3D _value)
		{
			FValue.X = _value.X;
			FValue.Y = _value.Y;
			FValue.Z = _value.Z;
			FValue.M = _value.M;
		}
	}

	internal class T_Variant
	{
		public object FValue;

		public T_Variant(object _value)
		{
			FValue = _value;
		}
	}

	internal class T_Field
	{
		public int FField;
		public object FValue;

		public T_Field(int _field, object _value)
		{
			FValue = _value;
			FField = _field;
		}
	}

	internal class T_BusyEventStage
	{
		internal string FName;
		internal object FSender;
		internal uint FStartTick;
		internal int FPosition;
		internal int FMax;
		internal long FEndValue;
		internal long FPosValue;
		internal double doublePercentage;
		internal int eventTrigger;

		/// <summary>
		/// Scales elapsed ticks by the remaining-to-done ratio. For example, 30% done after 600
		/// ticks gives 600 * (1/0.3 - 1) = 1400 ticks left. Returns 0 before any progress so the
		/// division by a zero fraction is avoided.
		/// </summary>
		internal long fget_EstimatedTimeLeft()
		{
			long _result;
			if (FPosValue == 0)
			{
				_result = 0;
			}
			else
			{
				_result = LorlaRel.RTL.__Global.RoundS((LorlaRel.RTL.__Global.GetTickCount() - FStartTick) * ((1.0 / doublePercentage) - 1));
			}
			return _result;
		}

		internal void fset_PosValue(long _value)
		{
			FPosValue = _value;
			// The fraction is recomputed on every position update, so it is always current when
			// the time estimate is read.
			doublePercentage = (double)FPosValue / (double)FEndValue;
		}

		/// <summary>
		/// The first event fires once more than 200 ticks have passed, and the PosValue reached at
		/// that moment becomes the step. Later events fire whenever PosValue is a multiple of that
		/// step. For example, a step of 50 raises at 100, 150, and so on.
		/// </summary>
		internal bool shouldRaise()
		{
			T_BusyEventStage _self = this;
			bool _result = false;
			if (eventTrigger == 0)
			{
				if (LorlaRel.RTL.__Global.GetTickCount() - FStartTick > 200)
				{
					eventTrigger = (int)(_self.PosValue);
					_result = true;
				}
			}
			else if ((_self.PosValue % eventTrigger) == 0)
			{
				_result = true;
			}
			return _result;
		}

		public T_BusyEventStage(string _name, long _end_val, object _sender)
		{
			FSender = _sender;
			FName = _name;
			// Clamped to at least 1 so that the fraction computed in fset_PosValue never divides
			// by zero.
			FEndValue = Math.Max(1, _end_val);
			PosValue = 0;
			FPosition = 0;
			FMax = 100;
			FStartTick = LorlaRel.RTL.__Global.GetTickCount();
			eventTrigger = 0;
		}

		public long EndValue { get { return FEndValue; } set { FEndValue = value; } }
		public long EstimatedTimeLeft { get { T_BusyEventStage _self = this; return _self.fget_EstimatedTimeLeft(); } }
		public int Max { get { return FMax; } set { FMax = value; } }
		public string Name { get { return FName; } set { FName = value; } }
		public int Position { get { return FPosition; } set { FPosition = value; } }
		public long PosValue { get { return FPosValue; } set { T_BusyEventStage _self = this; _self.fset_PosValue(value); } }
		public object Sender { get { return FSender; } set { FSender = value; } }
	}
}
