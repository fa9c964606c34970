/*
 * Drives Example.Main with command strings and checks the last scene block it prints, or checks
 * static engine state directly after it returns.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The tower is at (-5, -3), the ground at y -4; pixel (400, 300) is (0, 0), 60 pixels a unit,
// so (1.25, 1) is 0.5 s away.
public class GameTests {
	/// <summary>
	/// Each case gives commands, '|'-separated texts that must appear, and one text that must not,
	/// which defaults to "!".
	/// </summary>
	[Theory]
	[InlineData("click 475 360 wait 0.5", "cooldown 0.5 alpha 1 health 200 alpha 0|Shell (1.25, 1.00)")]
	[InlineData("click 700 500 click 50 300", "Tower", "Shell")]
	[InlineData("click 700 300 click 475 360 wait 0.5", "Shell", "Shell (1.25, 1.00)")]
	[InlineData("click 475 300 wait 2", "Trail (18.00, -4.05) 0.25|Fire (19.00, |FireAnim", "Shell")]
	[InlineData("damage 120 wait 1", "scene 0 cooldown 1 alpha 0 health 80 alpha 1")]
	[InlineData("damage 200", "scene 1 ")]
	[InlineData("smite 400 500 wait 3.9", "Sound|Bolt (-2.00, -0.07)|Bolt (-1.00, -0.07)|Bolt (0.00, -0.07)|Bolt (1.00, -0.07)|Bolt (2.00, -0.07)", "Smite")]
	[InlineData("smite 400 500 wait 4.1", "Bolt", "Sound")]
	public void Job(string commands, string shown, string gone = "!") {
		var output = new StringWriter();
		// This redirects console output for the whole process, so everything Main prints lands in
		// the writer.
		Console.SetOut(output);
		Example.Main(commands.Split());
		// Only the text after the last "time " is checked, which is the state printed after the
		// final command.
		var scene = output.ToString().Split("time ")[^1];
		Assert.All(shown.Split('|'), part => Assert.Contains(part, scene));
		Assert.DoesNotContain(gone, scene);
	}

	[Fact]
	public void NothingFiresWhileStopped() {
		Example.Main("click 700 300 wait 1.1".Split());
		// The earlier shell keeps its Trail, so one more frame with a click must add no second one
		// while stop is set.
		GameManager._singleton.stop = Input.leftButtonDown = true;
		Engine.Frame(1);
		Assert.Single(Engine.scene, g => g.name == "Trail");
	}
}
