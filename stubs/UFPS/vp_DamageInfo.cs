// Stand-in for UFPS's vp_DamageInfo (outside library): what a hit sends with the "Damage" message.
using UnityEngine;

public class vp_DamageInfo
{
	public float Damage;
	public Transform Source;
	public Transform OriginalSource;

	public vp_DamageInfo(float damage, Transform source, Transform originalSource)
	{
		Damage = damage;
		Source = source;
		OriginalSource = originalSource;
	}
}
