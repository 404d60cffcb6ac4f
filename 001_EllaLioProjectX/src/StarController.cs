using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 星星控制器
/// </summary>
public class StarController : MonoBehaviour
{
    // star背后的名字文本
    public Text m_name;

    // 设置透明度的方法
    public void SetAlpha(float alpha)
    {
        // Changes the alpha to make the name text transparent
        m_name.color = new Color(1f, 1f, 1f, alpha);
    }

}
