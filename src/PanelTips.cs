/*
 * Loading screen that starts an async load of the "Main" scene on Start, then each frame shows the
 * load progress as raw text and on a progress bar.
 */
using UnityEngine;

public class PanelTips : MonoBehaviour {
    public static PanelTips instance;
    /// <summary>
    /// label 提示框
    /// </summary>
    public UILabel Label;
    /// <summary>
    /// loading进度
    /// </summary>
    public UIaProgessBar LoadingBar;

    AsyncOperation op;

    void Awake()
    {
        instance = this;
    }

	void Start () 
    {
        LoadMainScene();
	}

    protected void Update()
    {
        if (op != null)
        {
            float percent = op.progress;
            UnityEngine.Debug.LogError(percent);
            SetText(percent.ToString());
            SetLoadingProcess(percent);
        }
    }

    void SetText(string txt)
    {
        Label.text = txt;
    }

    /// <summary>
    /// 设置Loading进度
    /// </summary>
    /// <param name="percent">取值为[0, 1]</param>
    void SetLoadingProcess(double percent)
    {
        // Progress outside 0 to 1 is clamped before it reaches the bar.
        percent = Mathf.Clamp((float)percent, 0, 1);
        LoadingBar.SetValue(percent);
    }

    void LoadMainScene()
    {
        UnityEngine.Debug.LogError("Start to load main scene");
        op = Application.LoadLevelAsync("Main");
    }

}
