/*
 * Makes its camera the shared instance and zooms it with the scroll wheel. On pointer press and
 * release it tells enlargeAction's listeners true or false, and on release it may paint the cell
 * under the pointer through GameControl.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    public static CameraMove Instance;

    public Camera cam;
    public float maxSize = 1;  //整张图
    public bool moveClickHelper = true;
    public ActionEvent enlargeAction = new ActionEvent();

    private void Awake()
    {
        Instance = this;
        cam = GetComponent<Camera>();
        cam.orthographicSize = maxSize;
    }

    #region 缩放与点击
    private void Update()
    {
        // Each scroll unit changes the size by 0.1, e.g. size 1 with scroll 3 gives 0.7, never
        // below 0.1 nor above maxSize.
        cam.orthographicSize = Mathf.Clamp(cam.orthographicSize - 0.1f * Input.mouseScrollDelta.y, 0.1f, maxSize);
        if (Input.GetMouseButtonDown(0))
        {
            enlargeAction.Invoke(true);
        }
        if (Input.GetMouseButtonUp(0))
        {
            enlargeAction.Invoke(false);
            if (moveClickHelper)
            {
                PaintUnderPointer();
            }
        }
    }

    void PaintUnderPointer()
    {
        Vector3 point = cam.ScreenToWorldPoint(Input.mousePosition);
        foreach (var unit in FindObjectsOfType<ColorUnit>())
        {
            Vector3 position = unit.transform.position;
            float half = unit.transform.localScale.x / 2;
            // A cell covers half its width on each side of its centre; a point exactly on an edge
            // hits no cell, and the first match found wins.
            if (Mathf.Abs(point.x - position.x) < half && Mathf.Abs(point.y - position.y) < half)
            {
                GameControl.Instance.PaintUnit(unit);
                return;
            }
        }
    }
    #endregion
}
