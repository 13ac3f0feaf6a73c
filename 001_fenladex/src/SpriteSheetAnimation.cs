/*
 * Start shrinks the mesh UVs to one cell of the sheet, and Update offsets them to the current
 * frame's cell, counting frames row by row from the top-left.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
public class SpriteSheetAnimation : MonoBehaviour {

  public int SheetWidth = 8;
  public int SheetHeight = 8;
  public int NumFrames = 64;
  public int CurrentFrame = 0;
  public int FrameSkip = 1;
  public bool Play = true;
  public bool Loop = false;

  private int lastFrame = -1;
  private int GameTick = 0;

  private MeshFilter mesh;
  private Vector2[] uvs;
  private Vector2[] orgUvs;

	void Start () 
  {
    mesh = GetComponent<MeshFilter>();
    uvs = mesh.mesh.uv;
    for (int i = 0; i < uvs.Length; i++)
    {
      uvs[i].x /= SheetWidth;
      uvs[i].y /= SheetHeight;
    }
    orgUvs = new Vector2[uvs.Length];
    uvs.CopyTo(orgUvs, 0);
    mesh.mesh.uv = uvs;
	}
	
	void Update () 
  {
    // With FrameSkip 3, frames advance on ticks 0, 3 and 6, so once every third Update.
    if (Play)
      if (GameTick++ % FrameSkip == 0)
        CurrentFrame++;

    if (CurrentFrame != lastFrame) 
    {
      // Without Loop, the animation stops before wrapping, so the last frame stays visible.
      if (!Loop && CurrentFrame == NumFrames)
      {
        this.enabled = false;
        return;
      }

      CurrentFrame %= NumFrames;

      float x = (float) (CurrentFrame % SheetWidth) / SheetWidth;
      // On an 8x8 sheet, frame 9 gives x 0.125 and y 1 - 0.125 - 0.125 = 0.75, the lower edge of
      // row 1.
      float y = 1 - (float)(CurrentFrame / SheetWidth) / SheetHeight;
      y -= 1f / SheetHeight;

      for (int i = 0; i < uvs.Length; i++)
      {
        uvs[i].x = orgUvs[i].x + x;
        uvs[i].y = orgUvs[i].y + y;
      }

      mesh.mesh.uv = uvs;
      lastFrame = CurrentFrame;
    }
	}

}
