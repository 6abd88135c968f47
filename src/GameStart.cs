/*
 * Creates the UI camera, the main camera with its zoom and click behaviour, and GameControl, then
 * opens GamePanel with imageID.
 */
using UnityEngine;

public class GameStart : MonoBehaviour
{
    public string imageID = "heart";

    #region 启动
    private void Start()
    {
        UIManager.uiCamera = new GameObject("UICamera").AddComponent<Camera>();
        GameObject mainCamera = new GameObject("MainCamera");
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<CameraMove>();
        new GameObject("GameControl").AddComponent<GameControl>();
        UIManager.GetPanelScript<GamePanel>().Show(imageID);
    }
    #endregion
}
