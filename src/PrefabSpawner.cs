using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A common prefab spawner used to spawn prefabs
/// </summary>
public class PrefabSpawner : MonoBehaviour {
	
	[System.Serializable]
	public class PrefabPairElement
	{
		/// <summary>
		/// Pool entries are keyed by this prefab's name, so two prefabs with the same name share
		/// one list.
		/// </summary>
		public GameObject prefabObj;//the only member that need set
		public int defaultPoolNumber=1;//number of item to cache per prefab, default = 1
	}
	
	public List<PrefabPairElement> prefabList;//prefab resource list
	
	private Dictionary<string,List<GameObject> > instanceList;//prefab pool
	
	private Transform instanceRoot;
	
	static PrefabSpawner instance = null;
	public static PrefabSpawner Instance{
		get{
			// The second check catches a Unity object that was destroyed but whose reference is
			// not yet null.
			if(instance==null|| instance == false)
			{
				instance=FindObjectOfType(typeof(PrefabSpawner)) as PrefabSpawner; 
			}
			return instance;
		}
	}
		
	
	void Awake () {
		InstantiatePool();
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	public void Clear () 
	{
		DestroyPool();
	}
	void OnDestroy () 
	{
		DestroyPool();
	}
	
	//called on game start to init all pool
	void InstantiatePool()
	{
		// Idle instances are parented under this spawner.
		instanceRoot=transform;
	
		//clear the list
		instanceList = new Dictionary<string,List<GameObject> >();
		//for each element in prefab list, cache some instance
		foreach (PrefabPairElement prefabElement in prefabList) {
			
			for(int i=0;i<prefabElement.defaultPoolNumber;i++){
				AddPrefabToPool(prefabElement.prefabObj);
			}
		}
	}
	
	
	
	//called on game end to clear
	void DestroyPool()
	{
		foreach (KeyValuePair<string,List<GameObject> > pair in instanceList) {
			
			List<GameObject> tmpList=pair.Value;
			
			foreach(GameObject obj in tmpList){
				// Destroying the pooled objects also deletes any instance currently in use,
				// because they stay in the lists.
				Object.DestroyObject(obj);
			}
			
			tmpList.Clear();
		}
	}
	
	//add one element to pool
	GameObject AddPrefabToPool(GameObject prefabObj){
		
		GameObject goInstance=GameObject.Instantiate(prefabObj) as GameObject;
	
		// The scale is saved and put back so reparenting does not change it.
		Vector3 scale=goInstance.transform.localScale;
		goInstance.transform.parent=instanceRoot;
		goInstance.transform.localScale=scale;
		goInstance.transform.localPosition=Vector3.zero;
		goInstance.transform.localRotation=Quaternion.identity;
		// An inactive instance counts as free; GetPrefabInstance looks for activeSelf false.
		goInstance.SetActive(false);
		
		List<GameObject> list=null;
		string goName=prefabObj.name;
		if(!instanceList.TryGetValue(goName,out list)){
			list=new List<GameObject>();
			instanceList[goName]=list;
		}
		list.Add(goInstance);
		
		return goInstance;
	}
	
	//get one element from pool with given element name
	public GameObject GetPrefabInstance(string prefabName){
		
		List<GameObject> list=null;
		GameObject go=null;
		
		if(instanceList.TryGetValue(prefabName,out list))
		{
			foreach(GameObject tmpGO in list){
				if(tmpGO.activeSelf==false){
					go=tmpGO;
					break;
				}
			}
		}
		
		// When no free instance is found, the pool grows by one. An unknown name leaves go null
		// and SetActive then throws.
		if(go==null){
			//if we cant find any idle instance in pool, we will initialize a new one;
			foreach (PrefabPairElement prefabElement in prefabList) {
				
				if(prefabName==prefabElement.prefabObj.name){
					go=AddPrefabToPool(prefabElement.prefabObj);
					break;
				}
				
			}
			
		}
		
		go.SetActive(true);
		// Handed-out instances are detached to the scene root but still tracked in the pool list.
		go.transform.parent=null;
		
		return go;
	}
	
	
	//destroy an object, this should only be called when getting is called
	public void DestroyPrefabInstance(GameObject go){
		bool isFromPool=false;
		
		// The search is linear over every pooled object, and the break only leaves the inner list.
		foreach (KeyValuePair<string,List<GameObject> > pair in instanceList) {
			
			List<GameObject> tmpList=pair.Value;
			
			foreach(GameObject obj in tmpList){
				if(obj==go){
					//this obj is managed in the pool
					isFromPool=true;
					
					Vector3 scale=go.transform.localScale;
					go.transform.parent=instanceRoot;
					go.transform.localScale=scale;
					go.transform.localPosition=Vector3.zero;
					go.transform.localRotation=Quaternion.identity;
					go.SetActive(false);
					
					break;
				}
			}
			
		}
		
		if(!isFromPool){
			// Objects not owned by the pool are really destroyed.
			Destroy(go);
		}
	}
	
	//destroy an object, this should only be called when getting is called
	public void DestroyPrefabInstance(GameObject go,float delayTime){
		// Runs on this spawner, so if the spawner is disabled or destroyed first, the release
		// never happens.
		StartCoroutine(DestroyPrefab(go,delayTime));
	}
	
	IEnumerator DestroyPrefab(GameObject go,float delayTime){
		yield return new WaitForSeconds(delayTime);
		DestroyPrefabInstance(go);
	}
	
}
