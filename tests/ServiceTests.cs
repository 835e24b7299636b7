/*
 * Checks how Service adds gold in PlayerPrefs. Each test wipes the prefs and adds a Service to an
 * object named Main Camera.
 */
using UnityEngine;
using Xunit;

public class ServiceTests
{
	[Fact]
	public void APaidOrderReachesTheGoldOnceAndAnUnpaidOneNever()
	{
		PlayerPrefs.DeleteAll();
		Service service = new GameObject("Main Camera").AddComponent<Service>();
		service.CallPay3(5);
		service.GetPayCallback("false");
		// A false callback adds no gold.
		Assert.Equal(0, PlayerPrefs.GetInt("Gold"));
		service.GetPayCallback("true");
		service.GetPayCallback("true");
		// After CallPay3(5), two true callbacks add 5000 only once.
		Assert.Equal(5000, PlayerPrefs.GetInt("Gold"));
	}

	[Fact]
	public void AnExchangeCodeAddsItsGoldAndAnUnknownOneKeepsTheGold()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("Gold", 300);
		Service service = new GameObject("Main Camera").AddComponent<Service>();
		service.GetEx_ID("0");
		// Code 0 leaves the 300 unchanged, while code 2 adds 1000.
		Assert.Equal(300, PlayerPrefs.GetInt("Gold"));
		service.GetEx_ID("2");
		Assert.Equal(1300, PlayerPrefs.GetInt("Gold"));
	}
}
