/*
 * Loops a six-step tween sequence: each of sao, dang, zhong, d0, d1 and d2 plays forward for the
 * wait time and then reverses as the next one starts.
 */
using System.Collections;
using UnityEngine;

public class SDZManger : MonoBehaviour
{
	public TweenPosition sao;

	public TweenPosition dang;

	public TweenPosition zhong;

	public TweenPosition d0;

	public TweenPosition d1;

	public TweenPosition d2;

	private void Start()
	{
		base.StartCoroutine(this.WaitAndPrint(0.1f));
	}

	private void Update()
	{
	}

	private IEnumerator WaitAndPrint(float waitTime)
	{
		this.sao.PlayForward();
		yield return new WaitForSeconds(waitTime);
		this.sao.PlayReverse();

		this.dang.PlayForward();
		yield return new WaitForSeconds(waitTime);
		this.dang.PlayReverse();

		this.zhong.PlayForward();
		yield return new WaitForSeconds(waitTime);
		this.zhong.PlayReverse();

		this.d0.PlayForward();
		yield return new WaitForSeconds(waitTime);
		this.d0.PlayReverse();

		this.d1.PlayForward();
		yield return new WaitForSeconds(waitTime);
		this.d1.PlayReverse();

		this.d2.PlayForward();
		yield return new WaitForSeconds(waitTime);
		this.d2.PlayReverse();

		yield return new WaitForSeconds(waitTime);
		// Starts a fresh coroutine for the next cycle instead of looping; Unity stops it when this
		// object is destroyed or deactivated.
		base.StartCoroutine(this.WaitAndPrint(0.1f));
		yield break;
	}
}
