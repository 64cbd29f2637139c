using UnityEngine;

using UnityEngine.UI;



/**
 * Используется для обновления языка для текста объекта, которыфй находится в сцене.
 * **/
public class I18nTextTranslator : MonoBehaviour
{

    /** 
     * Строка, которая будет располагаться в Text. Берётся из файла локализации в StreamingAssets.
     **/
    public string TextId;

    

    // Use this for initialization
    void Start()
    {

        Text textObject = this.GetComponent<Text>();

        // Without a Text component, the script logs a message and does nothing.
        if (textObject == null) {
            Debug.Log("What should I translate?!");
            return;
        }

        // "ISOCode" is a reserved id that shows the current language code instead of a looked-up
        // string.
        if (TextId == "ISOCode") {
            textObject.text = I18n.GetLanguage();
            
        } else { 
            textObject.text = I18n.Fields[TextId];

            textObject.font = I18n.font;

            // Start subscribes itself once, so the text and font refresh when the language changes.
            I18n.languageChangedEvent.RemoveListener(Start);
            I18n.languageChangedEvent.AddListener(Start);
        }
       


    }

    // Update is called once per frame
    void Update() {

    }

    void OnDestroy() {
        I18n.languageChangedEvent.RemoveListener(Start);
    }


}
