/*
 * A fixed-size ring: Next hands out slots in order and wraps to the start, so size 3 yields 0, 1,
 * 2, 0. FillWithPrefab works only when T is GameObject and fills every slot with a new instance
 * under parent.
 */
using UnityEngine;

namespace fenladex.util
{
  public class ObjectPool<T>
  {
    private T[] list;
    private int currentIndex;

    public ObjectPool(int size) 
    {
      list = new T[size];
    }

    public void FillWithPrefab(GameObject prefab, Transform parent)
    {
      if (typeof(T) != typeof(GameObject))
        throw new System.Exception("T must be GameObject");

      for (int i = 0; i < list.Length; i++) 
      {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        go.transform.parent = parent;
        list[i] = (T) (System.Object) go;
      }
    }

    public T Next() 
    {
      T result = list [currentIndex];
      currentIndex = ++currentIndex % (list.Length);
      return result;
    }

  }
}
