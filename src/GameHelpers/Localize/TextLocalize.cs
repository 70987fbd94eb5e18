/*
 * On Start, replaces a UI Text's content with its localized string, using the text authored in the
 * editor as the lookup key.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace GameHelpers.Localize
{
  public class TextLocalize : MonoBehaviour
  {
    void Start()
    {    
      var text = gameObject.GetComponent<Text>();
      if (text)
        text.text = Localizer.Instance.GetString(text.text);
    }
    // Update is called once per frame
    void Update()
    {
    
    }
  }
}
