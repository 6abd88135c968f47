/*
 * Builds the paint-by-number grid from a text resource, restores earlier painting from a save
 * file, and keeps every paint or erase as an "i,j,k" history entry. PaintUnit changes a cell,
 * updates that colour's button on GamePanel and raises events when the cell turns wrong or
 * correct. The history is used for saving, for the paint and erase counts and for the replay
 * handed to GamePanel. Creat must run before the other calls, since it sets the grid size, palette
 * and save path they use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class GameControl : MonoBehaviour
{
    public static GameControl Instance;

    public List<Color> colorlist = new List<Color>();
    public Color selectedColor;
    /// <summary>
    /// Palette index of the current colour; -1 is the eraser, which PaintUnit records in history as
    /// -2.
    /// </summary>
    public int selectedColorIndex;
    public int selecteChanged;
    /// <summary>
    /// Number of non-background cells, counted in Creat.
    /// </summary>
    public int totleCorrectCount;
    public ActionEvent ontotleCorrectCountChange = new ActionEvent();
    public ActionEvent wrongUnitChange = new ActionEvent();

    string imageID;
    int width;
    int height;
    List<ColorUnit> units = new List<ColorUnit>();
    List<string> history = new List<string>();  //"i,j,k"  k = -2 擦除

    /// <summary>
    /// One save file per picture, named by its ID.
    /// </summary>
    string SavePath => Path.Combine(Application.persistentDataPath, imageID + ".txt");

    private void Awake()
    {
        Instance = this;
    }

    #region 生成图片
    // Resources/Images/<id>: the palette as hex RRGGBB, then the rows from the top: '.' background,
    // a digit the palette number. One world unit across the longer side, centred on the origin.
    public void Creat(string id)
    {
        imageID = id;
        // Blank lines are dropped and every line is trimmed, so a trailing newline or Windows line
        // endings do no harm.
        string[] lines = Resources.Load<TextAsset>("Images/" + id).text.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        // Each palette entry is six hex digits, e.g. "FF8000" gives (1, 0.502, 0).
        colorlist = lines[0].Split(' ').Select(hex => new Color(Convert.ToInt32(hex.Substring(0, 2), 16) / 255f,
            Convert.ToInt32(hex.Substring(2, 2), 16) / 255f, Convert.ToInt32(hex.Substring(4, 2), 16) / 255f)).ToList();
        height = lines.Length - 1;
        width = lines[1].Length;
        // The longer side becomes one world unit, e.g. a 20 by 10 grid gives 0.05 per cell and is
        // 0.5 units tall.
        float size = 1f / Math.Max(width, height);
        units.Clear();
        history.Clear();
        totleCorrectCount = 0;
        for (int j = 0; j < height; j++)
        {
            for (int i = 0; i < width; i++)
            {
                GameObject go = new GameObject(i + "," + j);
                go.AddComponent<SpriteRenderer>();
                // With width 4 and size 0.25, i = 0 sits at x = -0.375 and i = 3 at 0.375.
                go.transform.position = new Vector3((i + 0.5f - width / 2f) * size, (j + 0.5f - height / 2f) * size);
                go.transform.localScale = new Vector3(size, size, 1);
                ColorUnit unit = go.AddComponent<ColorUnit>();
                unit.i = i;
                unit.j = j;
                // j counts upward, so row j reads line height - j: j = 0 is the last line, the
                // bottom of the picture, because lines[0] holds the palette.
                char cell = lines[height - j][i];
                // Digit '1' is palette entry 0, '2' is entry 1, and so on.
                unit.index = cell == '.' ? -1 : cell - '1';
                if (unit.index >= 0)
                {
                    totleCorrectCount++;
                }
                units.Add(unit);
            }
        }
        if (File.Exists(SavePath))
        {
            // Entries are applied in order, so a later entry for the same cell overrides an
            // earlier one; they also seed history, so counts and replay carry over between
            // sessions.
            foreach (string entry in File.ReadAllText(SavePath).Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] data = entry.Split(',');
                // An erase entry stores -2, which Math.Max turns back into -1, an empty cell.
                units.Find(u => u.i == data[0].IntParse() && u.j == data[1].IntParse()).paintIndex = Math.Max(data[2].IntParse(), -1);
                history.Add(entry);
            }
        }
        var panel = UIManager.GetPanelScript<GamePanel>();
        panel.SetColors();
        // Each colour's button is set complete or not from the restored paint before every cell is
        // redrawn.
        for (int k = 0; k < colorlist.Count; k++)
        {
            panel.CheckBtnState(k, IsComplete(k));
        }
        panel.StartCheckOwnedImage();
        RefreshSelectImages();
    }
    #endregion

    #region 涂色
    // Paints the cell with the selected colour, or erases it when the eraser (-1) is selected.
    public void PaintUnit(ColorUnit unit)
    {
        // Painting with the same colour, or erasing an empty cell, adds nothing to history and
        // raises no event.
        if (unit.paintIndex == selectedColorIndex)
            return;
        // States are taken before the change so the events fire only on a real transition; a wrong
        // cell repainted with another wrong colour stays silent.
        bool wasWrong = IsWrong(unit);
        bool wasCorrect = IsCorrect(unit);
        unit.paintIndex = selectedColorIndex;
        history.Add(unit.i + "," + unit.j + "," + (selectedColorIndex < 0 ? -2 : selectedColorIndex));
        unit.Refresh();
        // Background cells belong to no colour button, so only a palette cell updates a button.
        if (unit.index >= 0)
        {
            UIManager.GetPanelScript<GamePanel>().CheckBtnState(unit.index, IsComplete(unit.index));
        }
        if (wasWrong != IsWrong(unit))
        {
            wrongUnitChange.Invoke();
        }
        if (wasCorrect != IsCorrect(unit))
        {
            ontotleCorrectCountChange.Invoke();
        }
    }

    bool IsWrong(ColorUnit unit)
    {
        // Painting a background cell is always wrong, and an empty cell never is.
        return unit.paintIndex >= 0 && unit.paintIndex != unit.index;
    }

    bool IsCorrect(ColorUnit unit)
    {
        return unit.index >= 0 && unit.paintIndex == unit.index;
    }

    bool IsComplete(int k)
    {
        // A colour is complete when every cell that wants it holds it; a colour no cell wants
        // counts as complete.
        return units.All(u => u.index != k || u.paintIndex == k);
    }

    public void RefreshSelectImages()
    {
        foreach (var unit in units)
        {
            unit.Refresh();
        }
    }
    #endregion

    #region 查询
    public int GetTotleUncorrectColor()
    {
        // Counts target cells not yet correct, whether empty or painted with the wrong colour.
        return units.Count(u => u.index >= 0 && !IsCorrect(u));
    }

    public ColorUnit GetWrongUnit()
    {
        return units.FirstOrDefault(IsWrong);
    }

    public string GetInputInfo()
    {
        // Each history entry is one paint or one erase, e.g. 5 entries with 2 erases give
        // "paint:3,erase:2".
        int erase = history.Count(entry => entry.EndsWith(",-2"));
        return "paint:" + (history.Count - erase) + ",erase:" + erase;
    }
    #endregion

    #region 纹理与回放
    public Texture2D GetTexture2D()
    {
        return CreateTexture(true);
    }

    Texture2D CreateTexture(bool painted)
    {
        Texture2D texture = new Texture2D(width, height);
        foreach (var unit in units)
        {
            // One pixel per cell, with y counting upward like j; unpainted cells, or all cells
            // when painted is false, are white.
            texture.SetPixel(unit.i, unit.j, painted && unit.paintIndex >= 0 ? colorlist[unit.paintIndex] : Color.white);
        }
        texture.Apply();
        return texture;
    }

    public void DrawImage()
    {
        var panel = UIManager.GetPanelScript<GamePanel>();
        // The replay gets a blank texture, the grid width, the history joined with ';' as in the
        // save file, and the palette by index.
        panel.SetAniTexture2D(CreateTexture(false));
        var colors = new Dictionary<int, Color>();
        for (int k = 0; k < colorlist.Count; k++)
        {
            colors[k] = colorlist[k];
        }
        panel.StartAni(width, string.Join(";", history), colors);
    }
    #endregion

    #region 保存与退出
    public void SavePaintData()
    {
        // The whole history is written, not just the final colours, in the format Creat reads
        // back.
        File.WriteAllText(SavePath, string.Join(";", history));
    }

    public void QuitGame()
    {
        foreach (var unit in units)
        {
            // Only the cell objects go; nothing is saved here, so SavePaintData must come first to
            // keep this session.
            Destroy(unit.gameObject);
        }
        units.Clear();
        PlayerPrefs.SetInt("FirstEnter", 1);
    }
    #endregion
}
