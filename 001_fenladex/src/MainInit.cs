/*
 * Keeps one persistent root: when more than one GlobalGameObject-tagged object exists this one
 * destroys itself, otherwise it survives scene loads and instantiates MainSystems as its child.
 */
using UnityEngine;

public class MainInit : MonoBehaviour {

  public GameObject MainSystems;
  private GameObject mainSystemsInstance;

  void Awake() 
  {
    transform.position = Vector3.zero;

    GameObject[] objs = GameObject.FindGameObjectsWithTag("GlobalGameObject");
    if (objs.Length > 1)
    {
      Destroy(gameObject);
      return;
    }

    DontDestroyOnLoad(gameObject);

    Init();
  }

  void Init() 
  {
    mainSystemsInstance = Instantiate(MainSystems) as GameObject;
    mainSystemsInstance.transform.parent = transform;
  }
}
