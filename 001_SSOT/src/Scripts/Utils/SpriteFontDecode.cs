/*
 * Maps a character to its glyph in a grid-packed font texture. The character code becomes a
 * four-digit hex key, and the shared FontDict lookup returns the glyph's cell number and relative
 * width as strings. GetTexUV then turns those into a UV rectangle. texX and texY are the grid's
 * columns and rows, 16 by 16 unless set through Create.
 */
using UnityEngine;
using System;
using System.Globalization;

public class SpriteFontDecode
{
	public int texX = 16;
	public int texY = 16;

	public static SpriteFontDecode Create()
	{
		var sfnt = new SpriteFontDecode();
		return sfnt;
	}

	public static SpriteFontDecode Create(int fontX, int fontY)
	{
		SpriteFontDecode sfnt = new SpriteFontDecode();
		sfnt.texX = fontX;
		sfnt.texY = fontY;
		return sfnt;
	}

    public float GetFontWidth(char utf)
    {
        // Pads the code to four upper-case hex digits: 'A' (65) formats as "  41" and becomes
        // "0041".
        string str = String.Format("{0,4:X}", Convert.ToInt32(utf));
        str = str.Replace(" ", "0");
        FontDict d = FontDict.I();
        string[] rs = (string[])d.Get(str);
        if (rs[1] == string.Empty)
        {
            rs[1] = "1.0";
        }
        // Parsed with invariant culture so "0.5" reads the same in every locale.
        float texW = Convert.ToSingle(rs[1], CultureInfo.InvariantCulture);
        return texW;
    }

    public Rect GetSpriteUV(char utf)
	{
        string str = String.Format("{0,4:X}", Convert.ToInt32(utf));
        str = str.Replace(" ", "0");
        FontDict d = FontDict.I();
		string[] rs = (string[])d.Get(str);

        if (rs[0] == string.Empty)
        {
            rs[0] = "009D";
        }
        if (rs[1] == string.Empty)
        {
            rs[1] = "1.0";
        }

        // The cell number is stored as hex text, so it is parsed base 16.
        int texN = Convert.ToInt32(rs[0], 16);
        float texW = Convert.ToSingle(rs[1], CultureInfo.InvariantCulture);
        return GetTexUV(texN, texW);
	}

	/// <summary>
	/// Example on a 16x16 grid, texN 65, texW 0.5: column 1, row 4, width 0.03125, x 0.078125
	/// (centred in the cell), y 0.6875, height 0.0625.
	/// </summary>
	private Rect GetTexUV(int texN, float texW)
	{
		Vector2 texPx = new Vector2(1.0f / texX, 1.0f / texY);
		int x = texN % texX;
		int y = texN / texX;
		float wd = texPx.x * texW;
        float x_UV = x * texPx.x + (texPx.x - wd) * 0.5f;
		float y_UV = 1.0f - y * texPx.y - texPx.y;
		float h_UV = texPx.y;
		return new Rect(x_UV, y_UV, wd, h_UV);
	}
}
