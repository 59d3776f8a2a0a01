/*
 * Tracks one item's update progress: a password alias and password, its current status, reboot
 * flags, error text and a timing start. Changing Status to a different value stamps the current
 * time, and TimeSinceStatusChanged measures from that stamp; assigning the same status again
 * leaves the stamp unchanged.
 */
using System;
using Updater.Manager.Enums;

namespace Updater.Manager.Classes {
	public class UpdateMonitorItem {
		public UpdateMonitorItem(string passwordAlias, string password) {
			PasswordAlias = passwordAlias;
			Password = password;
			Status = UpdateStatus.AwaitingUpdate;
			ReachedReboot = false;
			ErrorMessage = string.Empty;
			Timing = false;
			TimingStart = DateTime.Now;
			PassedReboot = false;
			// This runs after the Status assignment above, so the change stamp ends at MinValue
			// even if that assignment had set it.
			timeStatusChanged = DateTime.MinValue;
		}

		public string ErrorMessage { get; set; }
		public bool ReachedReboot { get; set; }

		public UpdateStatus Status {
			get { return updateStatus; }
			set {
				if (value != updateStatus) {
					updateStatus = value;
					timeStatusChanged = DateTime.Now;
				}
			}
		}

		public TimeSpan TimeSinceStatusChanged {
			get {
				return DateTime.Now - timeStatusChanged;
			}
		}

		public bool Timing { get; set; }
		public DateTime TimingStart { get; set; }
		public string Password { get; set; }
		public string PasswordAlias { get; set; }
		public bool PassedReboot { get; set; }

		private UpdateStatus updateStatus;
		private DateTime timeStatusChanged;
	}
}
