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
		Assert.Equal(0, PlayerPrefs.GetInt("Gold"));
		service.GetPayCallback("true");
		service.GetPayCallback("true");
		Assert.Equal(5000, PlayerPrefs.GetInt("Gold"));
	}
}
