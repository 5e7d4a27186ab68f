/*
 * Runs a tray-only chime with no window: a notify icon offering an exit item, and a one-second
 * timer that plays an hour-specific sound at minute 00 and a fixed sound at minute 30. The shared
 * nowPlaying flag stops repeats within that minute and is cleared once the minute leaves 00 or 30.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Media;
using System.Drawing;
using cuckoo_clock.Properties;

namespace cuckoo_clock
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			CreateNotifyIcon();
			cuckoo_clock();
			Application.Run();
		}

        private static void CreateNotifyIcon()
        {
            var icon = new NotifyIcon();
			icon.Icon = Resources.Icon1;
			icon.ContextMenuStrip = ContextMenu();
			icon.Text = "鳩時計";
            icon.Visible = true;
        }

		private static ContextMenuStrip ContextMenu()
		{
			var context = new ContextMenuStrip();
			context.Items.Add("終了", null, (s, e) => Application.Exit());

			return context;
		}

		private static bool nowPlaying;
		private static void cuckoo_clock()
		{
			var timer = new System.Timers.Timer(1000);
			timer.Elapsed += (s, e) =>
			{
				var time = DateTime.Now;
				string minute = time.ToString("mm");
				// The "hh" format is 12-hour, so 13:00 gives "01" and loads resource "_01".
				string hour   = time.ToString("hh");

				if (!nowPlaying)
	            {
		            if (minute == "00")
		            {
						// The flag is set before the blocking PlaySync, so later ticks inside the
						// same minute skip playback.
						nowPlaying = true;
						using (SoundPlayer player = new SoundPlayer())
						using (player.Stream = (Stream)Resources.ResourceManager.GetObject("_" + hour))
						{
							player.PlaySync();
						}
			        }
		            else if (minute == "30")
		            {
						nowPlaying = true;
						using (SoundPlayer player = new SoundPlayer())
						using (player.Stream = Properties.Resources._01)
						{
							player.PlaySync();
						}
		            }
				}
				else
	            {
		            if (minute != "00" && minute != "30")
					{
						nowPlaying = false;
					}
				}
            };
            timer.Enabled = true;
        }
    }
}
