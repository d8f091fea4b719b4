/*
 * Builds the pool of eight fish at startup from the Food prefab under FoodListParent and loads
 * their waypoints from the XML text resource CrazyShark_PathForAll. Fish 0–3 get type 0 and fish
 * 4–7 get type 1; each fish's kind equals its pool index. Each fish receives three paths, with
 * every node in file order. GenerateFin turns true only after loading has finished inside Start.
 */
using UnityEngine;
using System.Xml;
using System.Xml.XPath;
using System.Collections.Generic;

public class Shark_FoodInstanceCtrl : MonoBehaviour {

	public Transform	FoodListParent;
	public GameObject	Food;
	
	private List<Shark_FoodInstance>		mFoodList;
	public List<Shark_FoodInstance>	FoodList {
		get {	return this.mFoodList;	}
	}
	
	private bool		bGenerateFin = false;
	public bool			GenerateFin {
		get {	return this.bGenerateFin;	}
	}
	
	private int			iCutOff = 12;
	public int			CutOffNumber {
		get {	return this.iCutOff;	}
	}
	
	void Start () {
		mFoodList = new List<Shark_FoodInstance>();
		
		loadXmlPathData_New();
	}
	
	void Update () {
	
	}
	
	void OnDestroy() {
		mFoodList.Clear();
		mFoodList = null;
	}
	
	private void loadXmlPathData_New() {
		TextAsset mainTextAsset = (TextAsset)Resources.Load("CrazyShark_PathForAll");
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(mainTextAsset.text);
		
		for (int foodIndex = 0; foodIndex < 8; foodIndex++) {
			GameObject foodObj = Instantiate(Food) as GameObject;
			Shark_FoodInstance foodInstance = foodObj.GetComponent<Shark_FoodInstance>();
			foodObj.transform.parent = FoodListParent;
			foodObj.transform.localPosition = Vector3.zero;
			foodObj.transform.localScale = Vector3.one;
			foodInstance.GenerateFoodInfo(foodIndex / 4, foodIndex);
			mFoodList.Add(foodInstance);
			
			for (int listNo = 0; listNo <= 2; listNo++) {
				// The element name joins the one-based fish number, a "0" and the path number:
				// fish index 2, path 1 reads Waypoints/fishPath301/Node. A missing element selects
				// no nodes and leaves that list empty.
				XmlNodeList nodeList = xmlDoc.SelectNodes("Waypoints/fishPath" + (foodIndex+1) + "0" + listNo + "/Node");
				
				for (int i = 0; i < nodeList.Count; i++) {
					// The file's numbers are read in the invariant culture (a dot as decimal point),
					// whatever the device's regional settings.
					float nodeX = float.Parse(nodeList.Item(i).SelectSingleNode("X").InnerText, System.Globalization.CultureInfo.InvariantCulture);
					float nodeY = float.Parse(nodeList.Item(i).SelectSingleNode("Y").InnerText, System.Globalization.CultureInfo.InvariantCulture);
					foodInstance.AddPositon(listNo, new Vector3(nodeX, nodeY, 0));
				}
			}
		}
		
		bGenerateFin = true;
	}
}
