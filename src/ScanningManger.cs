/*
 * Builds a scan-result label once at Start from AimName, which must be set after Awake and before
 * Start. When AimName matches the target label, it is recoloured and given high scores: face and
 * body 95–99 and an overall score of 98–99, because Random.Range excludes the int maximum. Any
 * other name gets face and body 0–49, an overall score of 0–75, and the mismatch verdict.
 */
using System;
using UnityEngine;

public class ScanningManger : MonoBehaviour
{
	//扫描中
	public static ScanningManger _instance;
	//扫描结果
	[HideInInspector]
	public string AimName;
	private UILabel scanning;
	private int nooff;
	private int face;
	private int body;
	private int synthesize;
	string xingfu;
	private void Awake()
	{
		_instance = this;
		this.scanning = base.transform.Find("Label").GetComponent<UILabel>();
		this.scanning.gameObject.SetActive(false);
	}
	private void Start()
	{
		if (AimName == "头目")
		{
			AimName = "[ff0000ff]头目";
			face = UnityEngine.Random.Range(95,100);
			body = UnityEngine.Random.Range(95,100);
			synthesize = UnityEngine.Random.Range(98,100);
			xingfu = "\n[27FB00FF]鉴定结果：[27FB00FF]相符";

		}
		else
		{
			face = UnityEngine.Random.Range(0,50);
			body = UnityEngine.Random.Range(0,50);
			synthesize = UnityEngine.Random.Range(0,76);
			xingfu = "\n[ff0000ff]鉴定结果：[ff0000ff]不相符";
		}
		scanning.text = "[ff0000ff]扫描中...\n[ffffffff]种类："+AimName+ "\n[ffffffff]脸部特征：相似度" + face.ToString() + "%" + "\n[ffffffff]身体体征：相似度"+body.ToString()+"%"+"\n[ffffffff]综合评分：" + synthesize.ToString() + "%"+xingfu;
		scanning.gameObject.SetActive(true);
	}
}
