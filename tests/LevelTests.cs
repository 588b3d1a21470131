// The in-level jobs (B1-B8, B13, B14 of the jobs list), each through the game's own classes as a level joins them.
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	[Fact]
	public void LevelStartsWithTheCurrentRolesHero()
	{
		PlayerControl hero = Play.StartLevel();
		Assert.Equal("Player", hero.name);
		Assert.Empty(Engine.Exceptions);
	}
}
