using System;
using UnityEngine;

/// <summary>
/// The first buy prompt (TopBar.promptUI), opened for chips, sweep tickets or energy with TopBar.addType
/// set: its labels name the item, the pack's count and its price in diamonds (TopBar.PromptGoods). Its
/// confirm is TopBar.OnBuyPrompt.
/// </summary>
public class BuyPrompt : MonoBehaviour
{
	UILabel item, count, price;

	void Awake()
	{
		item = transform.Find("name").GetComponent<UILabel>();
		count = transform.Find("num").GetComponent<UILabel>();
		price = transform.Find("diamond").GetComponent<UILabel>();
	}

	void OnEnable()
	{
		int i = Array.IndexOf(TopBar.PromptGoods, TopBar.addType);
		item.text = TopBar.addType;
		count.text = "X" + TopBar.PromptCount[i];
		price.text = TopBar.PromptPrice[i] + "钻石";
	}
}
