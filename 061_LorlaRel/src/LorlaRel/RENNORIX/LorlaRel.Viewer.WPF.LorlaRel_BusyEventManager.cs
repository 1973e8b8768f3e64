/*
 * Tracks nested progress stages as a stack and reports combined progress. Reports go to BusyEvent
 * handlers or, when none are attached and the sender is a layer, to that layer's prepare, shake
 * and release calls. StartEvent pushes a BusyStage, PushEvent advances the innermost one, and
 * EndEvent pops it and counts one step on its parent, so the calls must pair up like brackets.
 * After each change updatePositions folds every stage's fraction into its parent's, so stage 0
 * carries the overall percentage. A handler's abort request is returned and also latches Aborted.
 */
using System;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
	public class DRAROVEL_BusyEventManager : DRAROVEL_Object
	{	
		internal bool FAborted;	
		internal object FSender;	
		internal bool FUseProgressThreshold;	
		internal LorlaRel.RENNORIX.DRAROVEL_BusyEvent FBusyEvent;	
		internal bool FSenderIsLayer;	
		/// <summary>
		/// Set by each StartEvent; while false, PushEvent and EndEvent return false without
		/// touching the stages.
		/// </summary>
		internal bool FActive;	
		internal bool FHasBusyEvent;	
		internal object FCurrentStage;	
		/// <summary>
		/// Stack of BusyStage objects: index 0 is the outermost stage and the last index is the
		/// innermost, which FCurrentStage normally points at.
		/// </summary>
		internal LorlaRel.RTL.TObjectList<object> FStages;	
		internal int fget_Count()
		{
			int r;

			int i;
			i = FStages.Count;
			r = i;
			return r;
		}

		internal long fget_EndValue(int a)
		{
			long r;

			long i;
			i = (FStages[a] as Internal.BusyStage).EndValue;
			r = i;
			return r;
		}

		/// <summary>
		/// Returns the larger of the current stage's estimate and stage a's, so a stage must have
		/// been started for FCurrentStage to be set.
		/// </summary>
		internal long fget_EstimatedTimeLeft(int a)
		{
			long r;

			long b;
			long c;
			long i;
			b = (FCurrentStage as Internal.BusyStage).EstimatedTimeLeft;
			c = (FStages[a] as Internal.BusyStage).EstimatedTimeLeft;
			if (b > c)
			{
				i = b;
			}
			else
			{
				i = c;
			}
			r = i;
			return r;
		}

		internal int fget_Max(int a)
		{
			int r;

			int i;
			i = (FStages[a] as Internal.BusyStage).Max;
			r = i;
			return r;
		}

		internal string fget_Name(int a)
		{
			string r;

			string i;
			i = (FStages[a] as Internal.BusyStage).Name;
			r = i;
			return r;
		}

		internal int fget_Position(int a)
		{
			int r;

			int i;
			i = (FStages[a] as Internal.BusyStage).Position;
			r = i;
			return r;
		}

		internal object fget_Sender(int a)
		{
			object r;

			object i;
			i = (FStages[a] as Internal.BusyStage).GetSender();
			r = i;
			return r;
		}

		/// <summary>
		/// Walks from innermost to outermost, carrying f: each stage's fraction is (its current
		/// value + its child's fraction) / its end value. E.g. inner 5 of 10 gives 0.5, position
		/// 50; outer 1 of 5 then gives (1 + 0.5) / 5 = 0.3, position 30. The innermost stage shows
		/// 0 when a is true and at least 1 otherwise.
		/// </summary>
		internal void updatePositions(bool a = false)
		{
			double f;
			int i;
			Internal.BusyStage b;
			int d;
			int e;
			f = 0;
			i = FStages.Count - 1;
			e = 0;
			if (i >= e)
			{
				// e becomes -1 so the loop stops after index 0; with no stages the loop is
				// skipped.
				e--;
				do
				{
					b = FStages[i] as Internal.BusyStage;
					f = (b.GetCurrentValue() + f) / (b.EndValue);
					d = (int)LorlaRel.RTL.__Global.RoundS(100 * f);
					if (i == FStages.Count - 1)
					{
						if (a)
						{
							d = 0;
						}
						else
						{
							if (d == 0)
								d = 1;
						}
					}
					b.Position = d;
					i--;
				}
				while (i != e);
			}
		}

		internal void clearStages()
		{
			var W = FStages;
			W.Clear();
			FCurrentStage = null;
		}

		internal bool useLayerEvents()
		{
			bool r;

			// Layer callbacks are used only when no BusyEvent handler is attached and the sender
			// is a DRAROVEL_Layer.
			r = !FHasBusyEvent && FSenderIsLayer;
			return r;
		}

		/// <summary>
		/// Returns false when no handler is attached; otherwise returns the Abort value the
		/// handlers left in the args, which start as false.
		/// </summary>
		internal bool raiseBusyEvent(object a, int b, int c)
		{
			bool r;
			DRAROVEL_BusyEventArgs d;
			r = false;
			if (FBusyEvent != null)
			{
				bool _o1 = false;
				d = new DRAROVEL_BusyEventArgs(b, c, _o1);
				FBusyEvent(a, d);
				r = d.Abort;
			}
			return r;
		}

		protected internal override void doDestroy()
		{
			object a;
			a = FStages;
			// FreeObject takes the list by reference as object, so the result is cast back into
			// FStages before the base destroy runs.
			LorlaRel.RTL.__Global.FreeObject(ref a);
			FStages = (LorlaRel.RTL.TObjectList<object>)a;
			base.doDestroy();
		}

		public bool Aborted
		{
			get { return FAborted; }
		}

		public int Count
		{
			get { return fget_Count(); }
		}

		[System.Runtime.CompilerServices.IndexerName("EndValue")]
		public long this[
			int _stage]
		{
			get { return fget_EndValue(_stage); }
		}

		public long get_EstimatedTimeLeft(int _stage)
		{
			return fget_EstimatedTimeLeft(_stage);
		}

		public int get_Max(int _stage)
		{
			return fget_Max(_stage);
		}

		public string get_Name(int _stage)
		{
			return fget_Name(_stage);
		}

		public int get_Position(int _stage)
		{
			return fget_Position(_stage);
		}

		public object get_Sender(int _stage)
		{
			return fget_Sender(_stage);
		}

		/// <summary>
		/// While true, PushEvent reports only when BusyStage.isReportDue says so; false makes every
		/// push report.
		/// </summary>
		public bool UseProgressThreshold
		{
			get { return FUseProgressThreshold; }
			set { FUseProgressThreshold = value; }
		}

		public event LorlaRel.RENNORIX.DRAROVEL_BusyEvent BusyEvent
		{
			add { FBusyEvent = FBusyEvent + value as LorlaRel.RENNORIX.DRAROVEL_BusyEvent; }
			remove { FBusyEvent = FBusyEvent - value as LorlaRel.RENNORIX.DRAROVEL_BusyEvent; }
		}

		public DRAROVEL_BusyEventManager(object _sender)
		{
			FAborted = false;
			FUseProgressThreshold = true;
			FSender = _sender;
			// Decided once here; useLayerEvents relies on it for the life of the manager.
			if (FSender != null && FSender is LorlaRel.RENNORIX.DRAROVEL_Layer)
			{
				FSenderIsLayer = true;
			}
			else
			{
				FSenderIsLayer = false;
			}
			FStages = new LorlaRel.RTL.TObjectList<object>();
			clearStages();
		}

		/// <summary>
		/// Closes the innermost stage by setting its position and max to -1. The report carries the
		/// outer stage's position against 100, or -1/-1 when the closed stage is the only one.
		/// Expects at least one open stage.
		/// </summary>
		public bool EndEvent()
		{
			DRAROVEL_BusyEventManager i = this;
			Internal.BusyStage a;
			int b;
			int c;
			bool d;
			d = false;
			if (!FActive)
			{
				return d;
			}
			i.updatePositions(false);
			a = FStages[i.Count - 1] as Internal.BusyStage;
			a.Position = -1;
			a.Max = -1;
			a = FStages[0] as Internal.BusyStage;
			// Only the stage just closed has Max -1, so this holds exactly when stage 0 is that
			// stage, i.e. one stage is open.
			if (a.Max == -1)
			{
				b = -1;
				c = -1;
			}
			else
			{
				b = a.Position;
				c = 100;
			}
			// With layer events the layer gets a release only when the last stage closes; for
			// inner stages raiseBusyEvent finds no handler and returns false.
			if (i.Count == 1 && i.useLayerEvents())
			{
				(FSender as LorlaRel.RENNORIX.DRAROVEL_Layer).RaiseBusyRelease(this);
			}
			else
			{
				d = i.raiseBusyEvent(this, b, c);
			}
			if (i.Count >= 1)
			{
				FStages.Delete(i.Count - 1);
			}
			if (i.Count >= 1)
			{
				FCurrentStage = FStages[i.Count - 1];
				Internal.BusyStage e = FCurrentStage as Internal.BusyStage;
				// Finishing a child counts as one step of the parent, whose end value grows if
				// underestimated: a fourth child against end value 3 raises it to 4.
				e.SetCurrentValue(e.GetCurrentValue() + 1);
				if (e.GetCurrentValue() > e.EndValue)
				{
					e.EndValue = e.GetCurrentValue();
				}
			}
			else
			{
				FCurrentStage = null;
			}
			// Aborted latches: once true it stays true, otherwise it takes this call's result.
			FAborted = !FAborted ? d : true;
			return d;
		}

		public bool PushEvent()
		{
			DRAROVEL_BusyEventManager h = this;
			Internal.BusyStage a;
			int b;
			int c;
			bool d;
			d = false;
			if (!FActive)
			{
				return d;
			}
			a = FCurrentStage as Internal.BusyStage;
			a.SetCurrentValue(a.GetCurrentValue() + 1);
			if (a.GetCurrentValue() > a.EndValue)
			{
				a.EndValue = a.GetCurrentValue();
			}
			// isReportDue is evaluated on every push because it starts the stage timer and fixes
			// the step; a report follows when it returns true or UseProgressThreshold is false.
			if (!a.isReportDue() ? !h.UseProgressThreshold : true)
			{
				h.updatePositions(false);
				a = FStages[0] as Internal.BusyStage;
				b = a.Position;
				c = a.Max;
				if (h.useLayerEvents())
				{
					d = (FSender as LorlaRel.RENNORIX.DRAROVEL_Layer).RaiseBusyShake(this, b, c);
				}
				else
				{
					d = h.raiseBusyEvent(this, b, c);
				}
			}
			FAborted = !FAborted ? d : true;
			return d;
		}

		public bool PushEvent(
			string _name)
		{
			DRAROVEL_BusyEventManager b = this;
			bool a;
			a = false;
			if (!FActive)
			{
				return a;
			}
			(FCurrentStage as Internal.BusyStage).Name = _name;
			a = b.PushEvent();
			return a;
		}

		public bool StartEvent(
			string _name,
			long _end_val,
			object _sender = null)
		{
			DRAROVEL_BusyEventManager g = this;
			Internal.BusyStage a;
			bool b;
			b = false;
			// Handler presence is resampled at each start; the manager is active if a handler
			// exists or the sender is a layer, otherwise this and later push and end calls do
			// nothing.
			FHasBusyEvent = FBusyEvent != null;
			if (!FHasBusyEvent ? g.useLayerEvents() : true)
			{
				FActive = true;
			}
			else
			{
				FActive = false;
				return b;
			}
			if (g.Count == 0)
			{
				// Resets FCurrentStage when the stack is empty, before the new outermost stage is
				// pushed.
				g.clearStages();
			}
			// A stage without its own sender falls back to the manager's sender.
			if (_sender == null)
			{
				FCurrentStage = new Internal.BusyStage(_name, _end_val, FSender);
			}
			else
			{
				FCurrentStage = new Internal.BusyStage(_name, _end_val, _sender);
			}
			FStages.Add(FCurrentStage);
			// Passing true keeps the newly started innermost stage at position 0.
			g.updatePositions(true);
			a = FStages[0] as Internal.BusyStage;
			// Layer prepare is sent only for the first stage, with its name; nested starts under
			// layer events raise nothing.
			if (g.Count == 1 && g.useLayerEvents())
			{
				(FSender as LorlaRel.RENNORIX.DRAROVEL_Layer).RaiseBusyPrepare(this, g.get_Name(0));
			}
			else
			{
				b = g.raiseBusyEvent(this, a.Position, a.Max);
			}
			FAborted = !FAborted ? b : true;
			return b;
		}
	} 
} // end of namespace LorlaRel.RENNORIX

namespace LorlaRel.RENNORIX.Internal
{
	using System;
	using LorlaRel.RTL;
	using LorlaRel.RENNORIX;

	internal class PointHolder
	{	
		public LorlaRel.RENNORIX.DRAROVEL_Point Point;
		public PointHolder(LorlaRel.RENNORIX.DRAROVEL_Point a)
		{
			Point.X = a.X;
			Point.Y = a.Y;
		}
	} 

	internal class Point3DHolder
	{	
		public LorlaRel.RENNORIX.DRAROVEL_Point3D Point;
		public Point3DHolder(LorlaRel.RENNORIX.DRAROVEL_Point3D a)
		{
			Point.X = a.X;
			Point.Y = a.Y;
			Point.Z = a.Z;
			Point.M = a.M;
		}
	} 

	internal class ObjectHolder
	{	
		public object Value;
		public ObjectHolder(object a)
		{
			Value = a;
		}
	} 

	internal class IndexedObjectHolder
	{	
		public int Index;
		public object Value;
		public IndexedObjectHolder(int a, object b)
		{
			Value = b;
			Index = a;
		}
	} 

	/// <summary>
	/// One level of progress: a counter against an end value, plus tick timing used for report
	/// throttling and time estimates.
	/// </summary>
	internal class BusyStage
	{	
		private string FName;
		private object FSender;
		private uint FStartTick;
		private int FPosition;
		private int FMax;
		private long FEndValue;
		private long FCurrentValue;
		/// <summary>
		/// FCurrentValue / FEndValue, recomputed only when the current value is set.
		/// </summary>
		private double FProgress;
		private int FStep;
		internal long fget_EstimatedTimeLeft()
		{
			long r;

			if (FCurrentValue == 0 || FStartTick == 0)
			{
				r = 0;
			}
			else
			{
				// Elapsed ticks scaled by the remaining-to-done ratio: 300 ticks at progress 0.25
				// gives 300 × (1/0.25 − 1) = 900.
				r = LorlaRel.RTL.__Global.RoundS((LorlaRel.RTL.__Global.GetTickCount() - FStartTick) * (1 / FProgress - 1));
			}
			return r;
		}

		internal void fset_CurrentValue(long a)
		{
			FCurrentValue = a;
			FProgress = (double)FCurrentValue / (double)FEndValue;
		}

		/// <summary>
		/// The first call starts the timer and reports. Then, once more than 200 ticks have passed
		/// or progress exceeds 0.1, the current value becomes the step and a report is due. After
		/// that, a report is due on each multiple of the step: a step of 7 reports at 14, 21 and so
		/// on.
		/// </summary>
		internal bool isReportDue()
		{
			BusyStage c = this;
			bool a;
			a = false;
			if (FStartTick == 0)
			{
				FStartTick = LorlaRel.RTL.__Global.GetTickCount();
				a = true;
			}
			else if (FStep == 0)
			{
				if ((int)(LorlaRel.RTL.__Global.GetTickCount() - FStartTick) > 200 || FProgress > 0.1)
				{
					FStep = (int)c.GetCurrentValue();
					a = true;
				}
			}
			else if (c.GetCurrentValue() % FStep == 0)
			{
				a = true;
			}
			return a;
		}

		public long EndValue
		{
			get { return FEndValue; }
			set { FEndValue = value; }
		}

		public long EstimatedTimeLeft
		{
			get { return fget_EstimatedTimeLeft(); }
		}

		public int Max
		{
			get { return FMax; }
			set { FMax = value; }
		}

		public string Name
		{
			get { return FName; }
			set { FName = value; }
		}

		public int Position
		{
			get { return FPosition; }
			set { FPosition = value; }
		}

		public long GetCurrentValue()
		{
			return FCurrentValue;
		}

		public void SetCurrentValue(long a)
		{
			BusyStage b = this;
			b.fset_CurrentValue(a);
		}

		public object GetSender()
		{
			return FSender;
		}

		public void SetSender(object a)
		{
			FSender = a;
		}

		public BusyStage(string a, long b, object c)
		{
			FSender = c;
			FName = a;
			// End value is at least 1, so 0 or a negative end value becomes 1 and the progress
			// division in SetCurrentValue has a nonzero divisor.
			FEndValue = System.Math.Max(1, b);
			SetCurrentValue(0);
			FPosition = 0;
			// Max stays 100 until EndEvent sets it to -1 when this stage closes.
			FMax = 100;
			FStartTick = 0;
			FStep = 0;
		}
	} 
} // end of namespace Internal
