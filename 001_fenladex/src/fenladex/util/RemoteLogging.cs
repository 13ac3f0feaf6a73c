using System;
using System.Collections.Generic;
using UnityEngine;

namespace fenladex.util
{
  public class RemoteLogging : MonoBehaviour
  {
    private int numLogsSent = 0;
    public int maxNumOfLogs = 5;

    void Start () 
    {
      numLogsSent = 0;
    }

    public WWW LogRemotely(string message)
    {
      if (numLogsSent >= maxNumOfLogs)
        return null;
      string URL = "http://logs.example/http/log.php?type=error&productID=extreme_wheelchairing";
      Dictionary<string, string> dict = new Dictionary<string, string>();

      dict["deviceModel"]       = SystemInfo.deviceModel;
      dict["graphicsMemorySize"]  = ""+SystemInfo.graphicsMemorySize;
      dict["message"]           = message;

      string value = "";
      foreach (var key in dict.Keys)
      {
        value += key + "=" + dict[key] + "\n";
      }

      WWW www = new WWW(URL,GetBytes(value));
      numLogsSent++;
      return www;
    }

    private byte[] GetBytes(string str) 
    {
      byte[] bytes = new byte[str.Length * sizeof(char)];
      // The body holds the string's raw UTF-16 code units, two bytes per character, not UTF-8.
      System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
      return bytes;
    }

    public void HandleRemoteResponse(byte[] result)
    {
      print("Logger.HandleNetworkGet() logged remotely");
    }

  }
}
