/*
 * Tests the tray clock by calling its non-public static methods through reflection and by checking
 * that its embedded resources load. Test parallelization is turned off for the whole assembly.
 */
using System;
using System.IO;
using System.Media;
using System.Reflection;
using System.Windows.Forms;
using cuckoo_clock.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace cuckoo_clock.Tests
{
	public class ProgramTests
	{
		static object Call(string method)
		{
			var program = typeof(Resources).Assembly.GetType("cuckoo_clock.Program");
			// Invoke gets a null target and no arguments, so the named method must be static and
			// parameterless.
			return program.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
		}

		[Fact]
		public void Exit_ends_the_message_loop()
		{
			var menu = (ContextMenuStrip)Call("ContextMenu");
			var item = menu.Items[0];
			Assert.Equal("終了", item.Text);

			bool timedOut = false;
			// Windows Forms timers only tick inside Application.Run, so the click fires after the
			// loop starts; the guard ends the loop after five seconds and marks a timeout.
			var click = new Timer { Interval = 100 };
			click.Tick += (s, e) => { click.Stop(); item.PerformClick(); };
			var guard = new Timer { Interval = 5000 };
			guard.Tick += (s, e) => { timedOut = true; Application.ExitThread(); };
			click.Start();
			guard.Start();
			Application.Run();
			guard.Dispose();
			Assert.False(timedOut, "終了 did not end Application.Run");
		}

		[Fact]
		public void Start_loads_the_icon_and_shows_it()
		{
			Assert.NotNull(Resources.Icon1);
			Call("CreateNotifyIcon");
		}

		[Fact]
		public void Every_hour_and_the_half_hour_have_a_playable_sound()
		{
			for (int h = 0; h < 24; h++)
			{
				// The "hh" format is 12-hour, so h = 0 gives "12" and h = 13 gives "01", and each
				// key is looked up twice over the day.
				string hour = new DateTime(2026, 1, 1, h, 0, 0).ToString("hh");
				var sound = Resources.ResourceManager.GetObject("_" + hour);
				Assert.IsAssignableFrom<Stream>(sound);
				new SoundPlayer((Stream)sound).Load();
			}
			Assert.NotNull(Resources._01);
			new SoundPlayer(Resources._01).Load();
		}
	}
}
