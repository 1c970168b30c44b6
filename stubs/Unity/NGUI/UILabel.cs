// Stand-in for NGUI's UILabel: a widget showing text; it keeps the text for the host to print.
public class UILabel : UIWidget
{
	public string text = "";
	public UIFont font;
	public int maxLineCount;
}
