#region

using UnityEngine;
using UnityEngine.UI;

#endregion

[RequireComponent(typeof (Image))]
public class MultyLanguageImage : MonoBehaviour
{
    /// <summary>
    /// Image for English language
    /// </summary>
    public Sprite EnglishLanguage;
    /// <summary>
    /// Image for Russian language
    /// </summary>
    public Sprite RussianLanguage;

    /// <summary>
    /// Object with Image
    /// </summary>
    private Image _image;


    /// <summary>
    /// private initiates method for eject _image
    /// </summary>
    private void Start()
    {
        
        _image = GetComponent<Image>();
        // Any system language other than Russian falls back to the English sprite.
        if (Application.systemLanguage.Equals(SystemLanguage.Russian))
        {
            _image.sprite = RussianLanguage;
        }
        else
        {
            _image.sprite = EnglishLanguage;
        }
        // Resizes the RectTransform to the chosen sprite, so the two sprites may give different
        // layouts.
        _image.SetNativeSize();
    }

    private void Update()
    {
        
    }
}
