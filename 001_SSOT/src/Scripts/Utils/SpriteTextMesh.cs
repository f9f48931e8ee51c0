/*
 * Builds a flat mesh with one textured quad (two triangles) per character, laid out in rows split
 * on line feeds. SpriteFontDecode supplies each glyph's width and UV rectangle, and the font's
 * material textures the quads. Property setters store the new value and call ReCreate, which makes
 * sure a MeshFilter and MeshRenderer exist and then runs CreateMesh. The bounds setters instead go
 * through ReCreateSize, which first refits characterSize using the sizes left by the last build.
 * In shared mode, meshes live in a static table keyed by text and layout settings, so instances
 * with identical settings reuse one mesh.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Xml;

[AddComponentMenu("Mesh/Sprite Text Mesh")]
public class SpriteTextMesh : MonoBehaviour
{
    /// <summary>
    /// Raw text; line feeds start new rows, and carriage returns are stripped from this field
    /// itself during a build.
    /// </summary>
    public string text = "Sprite text";
    public float characterSize = 1.0f;
    public float letterSpacing;
    public float lineSpacing;

    /// <summary>
    /// Size of the last build in world units: the local layout size multiplied by the object's
    /// local scale.
    /// </summary>
    public float textWidth;
    public float textHeight;
    /// <summary>
    /// Target box that ReCreateSize fits characterSize into; it only takes effect through the
    /// properties.
    /// </summary>
    public float textBoundsWidth;
    public float textBoundsHeight;
    public TextAnchor anchor;
    public TextAlignment alignment;
    public Font spriteFont;

    /// <summary>
    /// Mesh currently shown; when it is an entry of sharedmeshes it is dropped rather than
    /// destroyed.
    /// </summary>
    private Mesh me;
    private SpriteFontDecode spriteFontDecode;
    /// <summary>
    /// Sharing mode from the last ReCreate call, which property setters reuse so edits keep the
    /// same mode.
    /// </summary>
    private bool shmesh;
    private static Hashtable sharedmeshes = new Hashtable();

    /// <summary>
    /// Local layout size, row count and the character count of the widest row from the last build;
    /// ReCreateSize depends on them.
    /// </summary>
    private float maxWidth;
    private float maxHeight;
    private int verticalCount;
    private int horizontalCount;

    public string Text
    {
        set
        {
            // Rebuilds only when the value actually changes, keeping the current sharing mode; the
            // other layout setters follow the same pattern.
            if (text != value)
            {
                text = value;
                ReCreate(shmesh);
            }
        }
        get { return text; }
    }

    public float CharacterSize
    {
        set
        {
            if (characterSize != value)
            {
                characterSize = value;
                ReCreate(shmesh);
            }
        }
        get { return characterSize; }
    }

    public float LetterSpacing
    {
        set
        {
            if (letterSpacing != value)
            {
                letterSpacing = value;
                ReCreate(shmesh);
            }
        }
        get { return letterSpacing; }
    }

    public float LineSpacing
    {
        set
        {
            if (lineSpacing != value)
            {
                lineSpacing = value;
                ReCreate(shmesh);
            }
        }
        get { return lineSpacing; }
    }

    public float TextWidth
    {
        // Assignments are ignored; the value is produced by each mesh build.
        set {   }
        get { return textWidth; }
    }

    public float TextHeight
    {
        set { }
        get { return textHeight; }
    }

    public float TextBoundsWidth
    {
        set
        {
            // Unlike the other setters, this rebuilds even when the value is unchanged, refitting
            // characterSize to the bounds.
            textBoundsWidth = value;
            ReCreateSize(shmesh);
        }
        get { return textBoundsWidth; }
    }

    public float TextBoundsHeight
    {
        set
        {
            textBoundsHeight = value;
            ReCreateSize(shmesh);
        }
        get { return textBoundsHeight; }
    }

    public TextAnchor Anchor
    {
        set
        {
            if (anchor != value)
            {
                anchor = value;
                ReCreate(shmesh);
            }
        }
        get { return anchor; }
    }

    public TextAlignment Alignment
    {
        set
        {
            if (alignment != value)
            {
                alignment = value;
                ReCreate(shmesh);
            }
        }
        get { return alignment; }
    }

    public Font SpriteFont
    {
        set
        {
            if (spriteFont != value)
            {
                spriteFont = value;
                ReCreate(shmesh);
            }
        }
        get { return spriteFont; }
    }

    public void ReCreate()
    {
        // The parameterless form always turns sharing off.
        ReCreate(false);
    }

    public void ReCreate(bool sharemesh)
    {
        shmesh = sharemesh;
        if (spriteFontDecode == null)
        {
            // Created lazily with the default 16x16 grid.
            spriteFontDecode = SpriteFontDecode.Create();
        }

        MeshFilter mf = (MeshFilter)gameObject.GetComponent(typeof(MeshFilter));
        if (!mf)
        {
            mf = (MeshFilter)gameObject.AddComponent(typeof(MeshFilter));
        }
        MeshRenderer mr = (MeshRenderer)gameObject.GetComponent(typeof(MeshRenderer));
        if (!mr)
        {
            mr = (MeshRenderer)gameObject.AddComponent(typeof(MeshRenderer));
        }

        if (spriteFont)
        {
            mr.material = spriteFont.material;
        }
        else
        {
            mr.material = null;
        }

        if (!me)
        {
            // On the first build, adopts whatever mesh the filter already holds so CreateMesh can
            // dispose of or replace it.
            me = mf.sharedMesh;
        }
        CreateMesh();
        // CreateMesh may swap me for a new or cached mesh, so the filter is updated only
        // afterwards.
        mf.sharedMesh = me;
    }

    public void ReCreateSize(bool sharemesh)
    {
        // Does nothing until a build has set both counts, which avoids dividing by zero below.
        if (verticalCount != 0 && horizontalCount != 0)
        {
            // Example at scale 1, characterSize 1, no spacing, widest row 4 glyphs of width 1:
            // oneWidth 1, ratio 1; bounds width 2 gives boundWidthSize 0.5; bounds height 3 over 2
            // rows gives 1.5.
            float oneWidth = (textWidth / gameObject.transform.localScale.x - letterSpacing * (horizontalCount - 1)) / horizontalCount;
            float oneSizeWidth = characterSize / oneWidth;
            float boundWidth = (textBoundsWidth / gameObject.transform.localScale.x - letterSpacing * (horizontalCount - 1)) / horizontalCount;
            float boundWidthSize = boundWidth * oneSizeWidth;

            float boundHeight = (textBoundsHeight / gameObject.transform.localScale.y - lineSpacing * (verticalCount - 1)) / verticalCount;

            // Takes the smaller candidate so the text fits both bounds; in the example above
            // characterSize becomes 0.5.
            if (boundHeight > boundWidthSize)
            {
                characterSize = boundWidthSize;
            }
            else
            {
                characterSize = boundHeight;
            }
            ReCreate(sharemesh);
        }

    }

    /// <summary>
    /// Horizontal shift of one row inside the widest row: with maxWd 10 and curWd 6, Center gives 2
    /// and Right gives 4.
    /// </summary>
    private float GetAlignOffset(float maxWd, float curWd)
    {
        float t_x = 0;
        switch (alignment)
        {
            case TextAlignment.Left: break;
            case TextAlignment.Center: t_x = (maxWd - curWd) * 0.5f; break;
            case TextAlignment.Right: t_x = maxWd - curWd; break;
        }
        return t_x;
    }

    /// <summary>
    /// Makes the anchor point the origin: x moves left by none, half or all of the width, and y
    /// moves the top row up by none, half or all of the height.
    /// </summary>
    private Vector2 GetAnchorOffset(float maxHg, float maxWd)
    {
        Vector2 ch = new Vector2(0, 0);
        switch (anchor)
        {
            case TextAnchor.UpperLeft: break;
            case TextAnchor.UpperCenter: ch.x -= maxWd * 0.5f; break;
            case TextAnchor.UpperRight: ch.x -= maxWd; break;
            case TextAnchor.MiddleLeft: ch.y += maxHg * 0.5f; break;
            case TextAnchor.MiddleCenter: ch.x -= maxWd * 0.5f; ch.y += maxHg * 0.5f; break;
            case TextAnchor.MiddleRight: ch.x -= maxWd; ch.y += maxHg * 0.5f; break;
            case TextAnchor.LowerLeft: ch.y += maxHg; break;
            case TextAnchor.LowerCenter: ch.x -= maxWd * 0.5f; ch.y += maxHg; break;
            case TextAnchor.LowerRight: ch.x -= maxWd; ch.y += maxHg; break;
        }
        return ch;
    }

    /// <summary>
    /// Sum of scaled glyph widths with spacing between glyphs: "AB" with widths 1 and 0.5, size 2
    /// and spacing 0.1 gives 3.1; an empty string gives minus the spacing.
    /// </summary>
    private float GetStringWidth(string str)
    {
        float wd = 0;
        float chwd;
        for (int i = 0; i < str.Length; i++)
        {
            chwd = spriteFontDecode.GetFontWidth(str[i]) * characterSize;
            wd += chwd + letterSpacing;
        }
        wd -= letterSpacing;
        return wd;
    }

    void CreateMesh()
    {
        int i;
        // Cache key built from the text and every layout setting, escaped by XmlConvert.EncodeName
        // so any text yields a valid name.
        string ename = XmlConvert.EncodeName("Tx" + text + "_" + characterSize + "_" + letterSpacing + "_" + lineSpacing + "_" + anchor + "_" + alignment);
        if (shmesh)
        {
            // A cached mesh is reused as is, skipping the rebuild, so textWidth, textHeight and
            // the counts keep the values from this object's previous build.
            if (sharedmeshes.Contains(ename))
            {
                me = (Mesh)sharedmeshes[ename];
            }
            else
            {
                me = null;
            }
        }
        else if (me != null && sharedmeshes.ContainsValue(me))
        {
            // A cached mesh no longer used by this object is only dropped, since other instances
            // may still show it.
            me = null;
        }
        else if (me != null)
        {
            if (Application.isEditor)
            {
                // Destroy is not allowed in edit mode, so the editor disposes of the old mesh
                // immediately.
                GameObject.DestroyImmediate(me);
            }
            else
            {
                GameObject.Destroy(me);
            }
            me = null;
        }

        if (me == null)
        {
            me = new Mesh();
            me.name = ename;
            if (shmesh && !sharedmeshes.Contains(ename))
            {
                sharedmeshes.Add(ename, me);
            }

            string ts;
            if (text != null)
            {
                ts = text.Replace(string.Empty + Convert.ToChar(10), string.Empty);
            }
            else
            {
                ts = string.Empty;
            }

            // Six vertices per character (two unshared triangles), counting every character except
            // line feeds.
            int vcount = ts.Length * 2;
            int vertices = vcount * 3;
            Vector3[] newVertices = new Vector3[vertices];
            Vector3[] newNormals = new Vector3[vertices];
            Vector2[] newUV = new Vector2[vertices];
            int[] newTriangles = new int[vertices];
            // Triangles index vertices in order, and every normal faces -Z.
            for (i = 0; i < vertices; i++)
            {
                newTriangles[i] = i;
                newNormals[i] = -Vector3.forward;
            }


            // Nulls become empty and carriage returns are removed before splitting, so Windows
            // line endings do not create glyphs.
            text = (text ?? string.Empty).Replace(string.Empty + Convert.ToChar(13), string.Empty);
            string[] txt_rows = text.Split(Convert.ToChar(10));
            verticalCount = txt_rows.Length;

            // Example: 3 rows, characterSize 1, lineSpacing 0.2 gives 3 × 1.2 − 0.2 = 3.4.
            maxHeight = (verticalCount * (characterSize + lineSpacing)) - lineSpacing;
            textHeight = maxHeight * gameObject.transform.localScale.y;

            maxWidth = 0;
            float wd;
            for (int j = 0; j < verticalCount; j++)
            {
                wd = GetStringWidth(txt_rows[j]);
                // Strictly greater, so on equal widths the first row decides horizontalCount.
                if (wd > maxWidth)
                {
                    maxWidth = wd;
                    horizontalCount = txt_rows[j].Length;
                }
            }
            textWidth = maxWidth * gameObject.transform.localScale.x;

            int vert = 0;
            float ch_wd, t_x, t_y_0 = 0;
            int str_len;
            string txt_row;

            Vector2 bch = GetAnchorOffset(maxHeight, maxWidth);
            // Vertical offset of the top row, so anchoring moves the whole block.
            t_y_0 = -bch.y;


            for (int gi = 0; gi < verticalCount; gi++)
            {

                txt_row = txt_rows[gi];
                str_len = txt_row.Length;

                bch = GetAnchorOffset(maxHeight, maxWidth);
                wd = GetStringWidth(txt_row);

                // Row start: the anchor shift plus this row's alignment shift.
                t_x = bch.x + GetAlignOffset(maxWidth, wd);

                for (int ji = 0; ji < str_len; ji++)
                {
                    ch_wd = spriteFontDecode.GetFontWidth(txt_row[ji]) * characterSize;
                    // Top-left corner of the current glyph; the quad hangs down from it by
                    // characterSize.
                    bch = new Vector2(t_x, -t_y_0);

                    Vector3 vec_down_lt = new Vector3(bch.x, bch.y - characterSize, 0);
                    Vector3 vec_down_rt = new Vector3(bch.x + ch_wd, bch.y - characterSize, 0);
                    Vector3 vec_up_lt = new Vector3(bch.x, bch.y, 0);
                    Vector3 vec_up_rt = new Vector3(bch.x + ch_wd, bch.y, 0);

                    // Corners go down-left, up-left, up-right, then up-right, down-right,
                    // down-left: two clockwise triangles as seen from -Z, with UVs in the same
                    // corner order.
                    newVertices[vert] = vec_down_lt;
                    newVertices[vert + 1] = vec_up_lt;
                    newVertices[vert + 2] = vec_up_rt;
                    newVertices[vert + 3] = vec_up_rt;
                    newVertices[vert + 4] = vec_down_rt;
                    newVertices[vert + 5] = vec_down_lt;

                    Rect ch_uv = spriteFontDecode.GetSpriteUV(txt_row[ji]);

                    Vector2 t_d_lt = new Vector2(ch_uv.xMin, ch_uv.yMin);
                    Vector2 t_d_rt = new Vector2(ch_uv.xMax, ch_uv.yMin);
                    Vector2 t_u_lt = new Vector2(ch_uv.xMin, ch_uv.yMax);
                    Vector2 t_u_rt = new Vector2(ch_uv.xMax, ch_uv.yMax);

                    newUV[vert] = t_d_lt;
                    newUV[vert + 1] = t_u_lt;
                    newUV[vert + 2] = t_u_rt;
                    newUV[vert + 3] = t_u_rt;
                    newUV[vert + 4] = t_d_rt;
                    newUV[vert + 5] = t_d_lt;

                    vert += 6;

                    // Advances by the glyph width plus spacing, matching GetStringWidth so
                    // alignment stays consistent.
                    t_x += ch_wd + letterSpacing;
                }

                t_y_0 += characterSize + lineSpacing;
            }

            // Vertices are assigned before triangles, because Unity rejects triangle indices
            // beyond the current vertex count.
            me.vertices = newVertices;
            me.normals = newNormals;
            me.uv = newUV;
            me.triangles = newTriangles;
        }
    }
}
