/*
 * Sweeps a material value each frame from StartOffsetY towards EndOffsetY, writing it as the
 * texture offset's y or as the float parameter named ParamName.
 */
using UnityEngine;

public class ShaderCtrl : MonoBehaviour {

	public MeshRenderer m;

	public enum ShaderType {
		Vec2,
		Float,
	}

	public ShaderType Type;

	public string ParamName = "_MainTex";
	public float StartOffsetY = 0f;
	public float Speed = 0.001f;
	public float EndOffsetY = 1f;

	public bool IsLoop = true;
	
	int Op = 1;

	private float OffsetY;
	private bool IsPlay = false;

	// Use this for initialization
	void Start () {
		if (StartOffsetY > EndOffsetY) {
			Op = -1;
		} else {
			Op = 1;
		}
		Play();
	}
	
	// Update is called once per frame
	void Update () {

		if (IsPlay) {
			
			switch(Type) {
			case ShaderType.Vec2:
				m.material.SetTextureOffset(ParamName, new Vector2(0, OffsetY));
				break;
			case ShaderType.Float:
				m.material.SetFloat(ParamName, OffsetY);
				break;	
			}

			Speed = Mathf.Clamp(Speed, 0f, 0.1f);
			// Steps are per frame, not per second; e.g. start 0, end 1 and speed 0.001 take about
			// 1000 frames, then the value loops back or stops at the end value.
			OffsetY += (Speed * Op);
			
			bool IsEnd = (Op == 1) ? OffsetY > EndOffsetY : OffsetY < EndOffsetY;
			
			if (IsEnd) {
				if (IsLoop) {
					OffsetY = StartOffsetY;
				} else {
					IsPlay = false;
					OffsetY = EndOffsetY;
				}
			}
		}
	}

	public void Play() {
		if (!IsPlay) {
			IsPlay = true;
		}
		OffsetY = StartOffsetY;
	}
}
