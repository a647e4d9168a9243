/*
 * Loads per-language XML from Resources under Localization/ and writes it into the registered UI
 * Text objects. ChangeLanguage stores the language name under "language" and reads each child of
 * the XML's first node into a string, plus a scale taken from that child's first attribute. For
 * each Texts entry it then sets the font, the string at xmlIndex, and a scale relative to the
 * scale captured on the first call. Entries with makeBackgroundShadow get a tinted child Text
 * copy, offset slightly downward, which is created once and reused afterwards. The saved language
 * is reapplied shortly after each enable, and the J key cycles through the languages array.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Xml;
using System.Xml.XPath;
using System.Globalization;
using UnityEngine.SceneManagement;
public class Localization : MonoBehaviour {

	public List<Texts> texts = new List<Texts> ();
	[System.Serializable]
	public class Texts{
		public Transform textTransform;
		public int xmlIndex;
		public bool makeBackgroundShadow;

		[HideInInspector]
		public string description=string.Empty;
		[HideInInspector]
		public float textScale=1;
		[HideInInspector]
		public Vector3 basicScale=new Vector3(1,1,1);
		[HideInInspector]
		public Vector3 basicPos=new Vector3(0,0,0);
	}
	/// <summary>
	/// Set after the first ChangeLanguage so that basicScale keeps the original scale. Without it,
	/// each change would multiply an already scaled value.
	/// </summary>
	private bool basicPosAndScalesSet;
	public static string[] languagesNames = new string[]{"ENGLISH","FRANÇAIS","ESPAÑOL","PУССКИЙ", "PORTUGUÊS","DEUTSCH","ITALIANO","العربية","INDONESIA","MELAYU", "ภาษาไทย","TÜRK","POLSKI","NEDERLANDS"," DANSKE","VIỆT","SRPSKI","HRVATSKI", "Română"};
	/// <summary>
	/// These names are resource file names under pathToLocalizationFile. A name's position here is
	/// the index used by ChangeLanguageByIndex, ChangeLanguageECL and the J-key cycle.
	/// </summary>
	string[] languages = new string[]{"Engleski","French","Spanish","Russian","Bulgarian","Croatian","Malay","Italian","Dutch", "Polish", "Portugese", "Serbian", "Turkish","Romanian"};
	public Font StandardFont;
	public Material StandardFontMat;
	string pathToLocalizationFile= "Localization/";
	int counter;

	/// <summary>
	/// Copies each label's GameObject name into its hidden description field.
	/// </summary>
	public void SetFiledDescription(){
		for (int i = 0; i < texts.Count; i++) {
			texts[i].description=texts[i].textTransform.gameObject.name;
		}
	}

	void OnEnable(){
		StartCoroutine ("RefreshLanguageOnEnable");
	}
	void  Update(){
		if(Input.GetKeyUp(KeyCode.J)){
			counter++;
			// counter wraps to 0 after the last name. With 14 names, successive presses give 1, 2,
			// …, 13, 0.
			if(counter>languages.Length-1){counter=0;}
			ChangeLanguage(languages[counter]);
		}
	}
	private IEnumerator RefreshLanguageOnEnable(){
		// Waits 0.05 seconds, then applies the saved language, falling back to "Engleski" when
		// none is stored.
		yield return new WaitForSeconds(0.05f);
		ChangeLanguage (PlayerPrefs.GetString ("language","Engleski"));
	}
	public void RefreshLanguage(){
		ChangeLanguage (PlayerPrefs.GetString ("language","Engleski"));
	}
	public void ChangeLanguageByIndex(int index)
	{
		PlayerPrefs.SetInt("setovan_indeks_jezik_a",index);
        Debug.Log("Setovan jezik preko ideksa " + index);
		ChangeLanguage(languages[index]);
	}
	public void ChangeLanguageECL(string language)
	{
		// This runs at most once: "language_eclipse" is set before matching, so later calls do
		// nothing. A name not in languages falls back to index 0.
		if(!PlayerPrefs.HasKey("language_eclipse"))
		{
			bool postojecJezik=false;
			PlayerPrefs.SetInt("language_eclipse",1);
			for(int i=0;i<languages.Length;i++)
			{
				if(languages[i].ToString()==language)
				{
					ChangeLanguageByIndex(i);
					postojecJezik=true;
					break;
				}
			}
			if(!postojecJezik)
			{
				ChangeLanguageByIndex(0);
			}
		}

	}
    /// <summary>
    /// Reloads and reparses the current language file on every call and returns the inner text of
    /// root child 150. Because num stays 0, getTextSpecial2 reads child 149.
    /// </summary>
    public string getTextSpecial()
    {
        int num = 0;
        TextAsset textAsset;
        string getJezik = PlayerPrefs.GetString("language");
        textAsset = Resources.Load(pathToLocalizationFile + getJezik) as TextAsset;
        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.LoadXml(textAsset.ToString());
        XmlNode documentElement = xmlDocument.FirstChild;
        return documentElement.ChildNodes[150 + num].InnerText;     
    }

    public string getTextSpecial2()
    {
        int num = 0;
        TextAsset textAsset;
        string getJezik = PlayerPrefs.GetString("language");
        textAsset = Resources.Load(pathToLocalizationFile + getJezik) as TextAsset;
        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.LoadXml(textAsset.ToString());
        XmlNode documentElement = xmlDocument.FirstChild;
        return documentElement.ChildNodes[150 + num-1].InnerText;
    }
    /// <summary>
    /// Same reload and parse as above, returning root child `index`, which must be below the root's
    /// child count.
    /// </summary>
    public string GetText2(int index)
    {
        TextAsset textAsset;
        string getJezik = PlayerPrefs.GetString("language");
        textAsset = Resources.Load(pathToLocalizationFile + getJezik) as TextAsset;
        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.LoadXml(textAsset.ToString());
        XmlNode documentElement = xmlDocument.FirstChild;
        return documentElement.ChildNodes[index].InnerText;
    }
	public void ChangeLanguage (string language){
		PlayerPrefs.SetString ("language",language);
		TextAsset resourceFile = Resources.Load (pathToLocalizationFile+language) as TextAsset;
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(resourceFile.ToString());
		XmlNode root = doc.FirstChild;
		// Both arrays are sized by the root's child count, so every xmlIndex in texts must be
		// below that count.
		string[] strings = new string[doc.FirstChild.ChildNodes.Count];
		float[] scales = new float[doc.FirstChild.ChildNodes.Count];

		// basicPos is refreshed on every call, while basicScale below is captured only on the
		// first call.
		for (int i = 0; i < texts.Count; i++) {
			texts[i].basicPos=texts[i].textTransform.localPosition;
		}
		//Save default scale of the text
		if(!basicPosAndScalesSet){
			for (int i = 0; i < texts.Count; i++) {
				texts[i].basicScale=texts[i].textTransform.localScale;
			}
			basicPosAndScalesSet=true;
		}
		for (int i = 0; i < strings.Length; i++) {
			strings[i]=root.ChildNodes[i].InnerText;
			// InvariantCulture parses the attribute with a dot decimal separator, e.g. "0.9",
			// whatever the device locale is. Every child node needs at least one attribute.
			scales[i]=float.Parse(root.ChildNodes[i].Attributes[0].Value.ToString(),CultureInfo.InvariantCulture);
		}
		for (int i = 0; i < texts.Count; i++) {
			texts[i].textTransform.GetComponent<Text>().font=StandardFont;
			texts[i].textTransform.GetComponent<Text>().text=strings[texts[i].xmlIndex];
			texts[i].textScale=scales[texts[i].xmlIndex];
			// Example: basicScale (1,1,1) with a scale of 0.9 gives (0.9,0.9,0.9). A later
			// language with 1.2 then gives 1.2 measured from the original scale, not 1.08.
			texts[i].textTransform.localScale=new Vector3(texts[i].basicScale.x*texts[i].textScale,
			                             								texts[i].basicScale.y*texts[i].textScale,
			                             								texts[i].basicScale.z*texts[i].textScale);
			//If is selected, make shadow on texts boackground for better visual apearance
			if(texts[i].makeBackgroundShadow){
				GameObject shadowObject;
				// A label with no children gets a new shadow object. Otherwise its first child is
				// treated as the shadow and only its text and offset are updated.
				if(texts[i].textTransform.GetComponent<Transform>().childCount==0){
					//If there are no shadow background
					shadowObject= new GameObject();
					shadowObject.name="MojeCudo_"+i;
					shadowObject.AddComponent<Text>();
					shadowObject.GetComponent<Text>().text=texts[i].textTransform.GetComponent<Text>().text;
					// Assigning transform.parent keeps the world transform, so the local scale and
					// position are set explicitly afterwards.
					shadowObject.transform.parent=texts[i].textTransform.GetComponent<Transform>();
					shadowObject.transform.localScale=new Vector3(1,1,1);
					if(PlayerPrefs.GetString ("language","Engleski")=="Tajlandski"){
					shadowObject.transform.localPosition=new Vector3(0,-0.005f,0);
					}else{shadowObject.transform.localPosition=new Vector3(0,-0.02f,0);}
				}else{
					shadowObject=texts[i].textTransform.GetComponent<Transform>().GetChild(0).gameObject;
					shadowObject.GetComponent<Text>().text=texts[i].textTransform.GetComponent<Text>().text;
					if(PlayerPrefs.GetString ("language","Engleski")=="Tajlandski"){
					shadowObject.transform.localPosition=new Vector3(0,-0.005f,0);}
					else{shadowObject.transform.localPosition=new Vector3(0,-0.02f,0);}

				}
				//Copy texts settings for shadow text
				shadowObject.GetComponent<Text>().alignment=texts[i].textTransform.GetComponent<Text>().alignment;
				shadowObject.GetComponent<Text>().fontSize=texts[i].textTransform.GetComponent<Text>().fontSize;
				shadowObject.GetComponent<Text>().fontStyle=texts[i].textTransform.GetComponent<Text>().fontStyle;
				if( PlayerPrefs.GetString ("language","Engleski")!="Tajlandski"){shadowObject.GetComponent<Text>().font=StandardFont;}
				// An alpha of 170 out of 255 makes the shadow partly transparent.
				shadowObject.GetComponent<Text>().color=new Color32(183,129,96,170);
			}
		}
	}

}
