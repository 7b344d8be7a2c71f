/*
 * Counts down a lifetime of time seconds from each enable and then removes its object, optionally
 * sinking it first. With DestroyTween set, a one-second tween starts one second before expiry and
 * moves the object 5 units down, at most once per enable. At expiry, a set ObjectToDestroy is
 * instantiated at the object's position and rotation before Spawner.Destroy removes the object.
 * With none set, the object goes back to the named pool if that pool spawned it, and otherwise to
 * Spawner.Destroy.
 */
using UnityEngine;
using PathologicalGames;
public class AutoDestroy : MonoBehaviour {
	
	public float time = 0.0f;
	public Transform ObjectToDestroy;
	
	public string PoolName = "Objects";
	
	
	bool detachChildren = false;
	bool destroyChildren = false;
	

	
	
	
	float EndTime = 0;
	
	SpawnPool ThisSpawnPool = null;
	
	public bool DestroyTween = false;
	
	bool IsTween = false;
	void Start() {
		
		// Start runs after the first OnEnable, so the first countdown is timed from here; e.g.
		// time 3 at 10s gives EndTime 13, with the sink starting just after 12.
		EndTime = Time.time + time;	
	}
	
	void OnDisable() {
	
		
	}
	
	void OnEnable() {
		
		IsTween = false;
		
		EndTime = Time.time + time;	
		
		
		// Resolved on each enable; an unknown PoolName leaves it null, which sends removal to
		// Spawner.Destroy.
		ThisSpawnPool = PoolManager.Pools.ContainsKey(PoolName) ? PoolManager.Pools[ PoolName ] : null;
	
	}
	
	void Update() {
	
		//提前1秒进行下沉动效
		if (DestroyTween == true && IsTween == false && EndTime - Time.time < 1.0f ) {
			
			TweenPosition pos = TweenPosition.Begin(this.gameObject, 1.0f, transform.position + new Vector3(0, -5.0f, 0));
			pos.method = UITweener.Method.EaseInOut;
			
			IsTween = true;
			
		}
		
		if(EndTime - Time.time < 0 && ObjectToDestroy != null){		//立即创建并进行自销毁
			
			if( detachChildren == true){
				transform.DetachChildren(); 
			}
			
			GameObject.Instantiate(ObjectToDestroy, transform.position, transform.rotation);
			
			Spawner.Destroy( this.gameObject, true);
			
		
		}
		
		//如果没有ObjectToDestroy的话
		if(EndTime - Time.time < 0 && ObjectToDestroy == null){
		
		
			if( detachChildren == true){
				transform.DetachChildren(); 
			}
		
			if( destroyChildren == true){
				
				Component[] trs2 = gameObject.GetComponentsInChildren(typeof(Transform));

				Component tr2=null;
				
				for(int i = 0;i<trs2.Length;i++){
					tr2 = trs2[i];
		
					if(ThisSpawnPool && ThisSpawnPool.isActiveAndEnabled && ThisSpawnPool.IsSpawned (tr2.transform) == true) {
						ThisSpawnPool.Despawn(tr2.transform);
					}else {
						Spawner.Destroy(tr2.gameObject, true);
					}

					
				}
			}
			
			if(ThisSpawnPool && ThisSpawnPool.isActiveAndEnabled && ThisSpawnPool.IsSpawned (transform) == true) {
				ThisSpawnPool.Despawn(transform);
			}else {
				Spawner.Destroy(this.gameObject, true);
			}
		
		}		
	}
	
}
