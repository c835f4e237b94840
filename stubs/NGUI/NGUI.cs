// Stand-in for the NGUI widgets that the scripts use (UIButton, UILabel, UIInput, UISlider), written
// for this project. Nothing is drawn; the host delivers NGUI's OnClick and prints the widgets.
using UnityEngine;

public class UIButton : MonoBehaviour
{
    /// <summary>A disabled button takes no click.</summary>
    public bool isEnabled = true;
}

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UIInput : MonoBehaviour
{
    public string value = "";
}

public class UISlider : MonoBehaviour
{
    public float sliderValue = 1;
}
