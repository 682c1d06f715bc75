#region

using UnityEngine;
using UnityEngine.UI;

#endregion

[RequireComponent(typeof (Text))]
public class MultyLanguageText : MonoBehaviour
{
    /// <summary>
    /// Object with text
    /// </summary>
    private Text _text;
    /// <summary>
    /// Text for English language
    /// </summary>
    public string EnglishLanguage;
    /// <summary>
    /// Text for Russian language
    /// </summary>
    public string RussianLanguage;

    /// <summary>
    /// private initiates method for eject _text
    /// </summary>
    private void Start()
    {
        _text = GetComponent<Text>();
        // Any system language other than Russian falls back to the English text.
        if (Application.systemLanguage.Equals(SystemLanguage.Russian))
        {
            _text.text = RussianLanguage;
        }
        else
        {
            _text.text = EnglishLanguage;
        }
    }

    private void Update()
    {
        
    }
}
