using AxMDrawProLib;
using Xunit;

namespace Tests.Libs
{
	public class AxMDrawProTests
	{
		[Fact]
		public void MulticasterRaisesKeyDownAndHandsTheChangedKeyBack()
		{
			// No control is registered here: the wrapper runs without one, its event dispatch does not need it.
			using (var ax = new AxMDrawPro())
			{
				object sender = null;
				ax.KeyDownEvent += (s, e) => { sender = s; e.keyCode = (short)(e.keyCode + 1); };
				short key = 65;
				new AxMDrawProEventMulticaster(ax).KeyDown(ref key, 0);
				Assert.Same(ax, sender);
				Assert.Equal(66, key);
			}
		}
	}
}
