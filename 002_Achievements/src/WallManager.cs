/*
 * Runs the endless corridor. Start lays WallCount walls end to end along z, alternating right and
 * left of center. Each Update turns Speed into this frame's TravelSpeed and adds it to
 * DistanceTraveled, which other objects read. It then settles power-ups that were collected or
 * fell behind, and recycles walls that fell behind to the far end, sometimes as a center wall. It
 * also spawns a power-up once PowerUpInterval of distance has passed and raises Speed. The walls
 * list is kept ordered by z, nearest first, which the recycling loop depends on.
 */
using UnityEngine;
using System.Collections.Generic;
using Achievements;

public class WallManager : MonoBehaviour {

	public float Speed = 5f;
	public float SpeedIncrease = 0.1f;
	public List<GameObject> WallPrefabs;
	public List<GameObject> PowerUpPrefabs;
	public float PowerUpInterval = 40f;
	public float MidWallDistanceLimit = 200;
	public float MidWallProbability = 0.2f;
	public float MidWallProbabilityIncrease = 0.2f;

	private List<Wall> walls;
	private List<PowerUp> powerUps;
	private int powerUpsCollectedCount;
	private float startSpeed;
	private int wallSinceMid;
	private AchievementsManager achiMan;

	public float DistanceTraveled{ get; private set;}
	public float TravelSpeed {get; private set;}
	
	public float SideWidth = 4f;
	
	public int WallCount = 20;
	Vector2 WallLenRange = new Vector2(3,8);
	Vector2 WallLenRangeMid = new Vector2(6,9);

	/// <summary>
	/// Starting at -30 lets the first power-up appear once distance passes 10, since 10 - (-30) =
	/// 40 is the default interval.
	/// </summary>
	private float distanceAtLastPowerup = -30;


	void Awake(){
		Dependencies.Set (this);
		

	}

	void Start(){

		achiMan = Dependencies.Get<AchievementsManager> ();

		startSpeed = Speed;
		walls = new List<Wall> ();
		powerUps  = new List<PowerUp>();

		float zPos = 0;
		for (int i = 0; i < WallCount; i++) {

			GameObject newWall = GameObject.Instantiate(WallPrefabs[0])as GameObject;
			Wall wall = newWall.GetComponent<Wall>();
			// Consecutive walls overlap by one unit. A first wall of length 4 is centered at 2 - 1
			// = 1 and ends at 3, where the next wall's placement starts.
			wall.Length = UnityEngine.Random.Range(WallLenRange.x, WallLenRange.y);
			
			zPos += wall.Length*.5f;
			zPos -=1;
			
			Vector3 position = new Vector3();
			// Even indices go right at +SideWidth, odd ones left.
			position.x = (i%2 == 0) ? SideWidth: -SideWidth;
			position.z = zPos;
			wall.Type = (i %2 == 0) ? Wall.WallType.Right : Wall.WallType.Left;
			wall.transform.position = position;
			walls.Add(wall);
			zPos += wall.Length *.5f;
		}


		DistanceTraveled = 0;
	}

	void AnimateWall(Wall wall, float fromX){
	
		
		
	}


	void Update () {

		float recycleZ = -15;
		TravelSpeed = Speed * Time.deltaTime;
		DistanceTraveled += TravelSpeed;
		
		//Move power ups and remove
		for (int i = powerUps.Count-1; i >=0 ; i--) {
			PowerUp p = powerUps[i];
			if (p.transform.position.z < recycleZ || p.Collected){
				if (p.Collected){
					// Each pickup's effect shrinks by EffectDescreasePerPickup for every earlier
					// pickup, but never goes below MinEffect. With defaults, the third pickup
					// subtracts 2 - 2*0.2 = 1.6, and from the ninth on it subtracts 0.5.
					float value = p.SpeedSlowDown - powerUpsCollectedCount * p.EffectDescreasePerPickup;
					value = Mathf.Clamp(value, p.MinEffect, 1000);
					Speed -= value;
					// Speed never drops below its starting value.
					Speed = Mathf.Clamp(Speed, startSpeed, 1000f);
					powerUpsCollectedCount ++;
					Dependencies.Get<BorderControl>().PowerUpCollected();
					Dependencies.Get<AudioPlayer>().Play(AudioPlayer.ID.PowerupCollected);	
					
					achiMan.OnGameEvent(Game.GameEventType.PowerupCollected);
				}else{
					achiMan.OnGameEvent(Game.GameEventType.PowerupMissed);
				}
				// Collected or missed, the power-up is reported to achievements and destroyed;
				// iterating backwards keeps RemoveAt from skipping entries.
				Destroy(powerUps[i].gameObject);
				powerUps.RemoveAt(i);
			}
		}
		
		//Move walls
		for (int i = 0; i < walls.Count; i++) {
			Wall wall = walls[i];
			if (wall.transform.position.z < recycleZ){
				
				// The recycled wall's center goes to the last wall's end plus half its new length,
				// minus 1: the same one-unit overlap used in Start.
				Wall lastWall = walls[walls.Count-1];
				Vector3 position = wall.transform.position;
				position.z = lastWall.transform.position.z + lastWall.Length * 0.5f;
				
				// A wall following a center wall uses the longer mid range.
				if (lastWall.Type == Wall.WallType.Center){
					wall.Length = UnityEngine.Random.Range(WallLenRangeMid.x, WallLenRangeMid.y);
				}else{
					wall.Length = UnityEngine.Random.Range(WallLenRange.x, WallLenRange.y);
				}

				// Until distance 500, both length ranges widen on each recycle, so walls get
				// longer over time.
				if (DistanceTraveled < 500){
					WallLenRange.x += 0.02f;
					WallLenRange.y += 0.04f;
					WallLenRangeMid.x += 0.01f;
					WallLenRangeMid.y += 0.015f;
				}
				
				position.z += wall.Length * 0.5f;
				position.z -=1;

				bool skip = false;
				//Check if powerup is around, if so prohibit center wall
				float distFrom = position.z - wall.Length * 0.5f - 1;
				float distTo = position.z + wall.Length * 0.5f + 1;

				foreach (PowerUp pu in powerUps) {
					float pz = pu.transform.position.z;
					if (pz > distFrom && pz < distTo){
						skip = true;
						break;
					}
				}
				
				// A center wall needs distance past MidWallDistanceLimit, a roll under
				// MidWallProbability, more than three side walls since the last center, and no
				// power-up nearby. Otherwise the wall takes the side opposite the last one, and
				// after a center wall it goes left.
				if (DistanceTraveled > MidWallDistanceLimit && UnityEngine.Random.value < MidWallProbability && wallSinceMid > 3 && !skip){
					position.x = 0;
					wallSinceMid =0;
					wall.Type = Wall.WallType.Center;
				}else{
					wallSinceMid++;
					if (lastWall.Type == Wall.WallType.Left){
						position.x = SideWidth;
						wall.Type = Wall.WallType.Right;
					}else{
						position.x = -SideWidth;
						wall.Type = Wall.WallType.Left;
					}
				}

				if (DistanceTraveled > MidWallDistanceLimit){
					// The chance grows on each recycled wall, scaled by this frame's deltaTime;
					// once it reaches 1, the roll always passes.
					MidWallProbability += MidWallProbabilityIncrease * Time.deltaTime;
				} 
				
				wall.transform.position = position;
				// The recycled wall moves to the end of the list, keeping it ordered by z.
				walls.RemoveAt(i);
				walls.Add(wall);
				
				
			} else{
				//If first is outside of range no need ot continue, since all next are further awya
				break;
			}
		}

		//Add power ups
		if (DistanceTraveled - distanceAtLastPowerup > PowerUpInterval){
			
			Wall last = walls[walls.Count-1];
			// No power-up is placed after a center wall. The check repeats each frame until the
			// last wall is a side wall, then the power-up goes on the center line at that wall's
			// far end.
			if (last.Type != Wall.WallType.Center){
				GameObject newPowerUp = GameObject.Instantiate(PowerUpPrefabs[0])as GameObject;
				PowerUp powerUp = newPowerUp.GetComponent<PowerUp>();
				Vector3 position = new Vector3();
				position.x = 0;
				position.z = last.transform.position.z+last.Length * 0.5f;
				powerUp.transform.position = position;
				powerUps.Add(powerUp);
				distanceAtLastPowerup = DistanceTraveled;
			}
		}
		

		// Speed rises by SpeedIncrease per second, e.g. from 5 to 5.1 after one second with
		// defaults.
		Speed += SpeedIncrease * Time.deltaTime;
				
	}
}
