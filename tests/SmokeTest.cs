using Xunit;

public class SmokeTest : Game
{
	[Fact]
	public void NewPotThenResume()
	{
		DataManager data = NewPot();
		Assert.Equal(20, data.plantParent.GetComponentsInChildren<Grass>().Length);
		data = Resume();
		Assert.Equal("Pot", Scene);
		Play(data);
		Assert.Empty(UnityEngine.EngineHost.errors);
	}
}
