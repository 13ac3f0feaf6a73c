/*
 * One serialized entry linking an enum's integer value to an object.
 */
using UnityEngine;
using System;

namespace fenladex
{
  [Serializable]
  public class ObjectMapItem 
  {
    public int EnumValue;
    public UnityEngine.Object Object;
  }
}
