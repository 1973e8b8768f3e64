/*
 * Holds five independent text fields, left unset by the constructor.
 */
namespace Internal{

internal class TextRecord
{
  public string Text1;

  public string Text2;

  public string Text3;

  public string Text4;

  public string Text5;

  public TextRecord() {
		   {avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
	   {mbd.rbKt();
	   }}
  }

}
}
