/*
 * Lets the user pick, create, rename and delete stored connection profiles held by the bound
 * ConnectParameterSet. originalProfileName is the name of the profile on display, and renames are
 * detected by comparing against it. profileNames caches the stored names for duplicate checks.
 * PopulateProfileCombo refreshes both, so it runs after every change to the stored set.
 */
using System;
using System.ComponentModel;
using Ixdevex;
namespace Ixdevex.UI.Desktop {
	public partial class ConnectForm : PContainer {
		private void StateChanged(object sender, EventArgs e) {
			SetEnables();
		}
		private void txtDatabaseProfile_Validating(object sender, CancelEventArgs e) {
			string newName = txtDatabaseProfile.Text;
			// An unchanged name skips the duplicate check. A duplicate cancels validation and
			// keeps focus in the box.
			if(newName == originalProfileName) return;
			if(string.IsNullOrEmpty(newName)) { e.Cancel = !string.IsNullOrEmpty(originalProfileName); return; }
			if(IsDuplicateName(newName)) e.Cancel = true;
		}
		private void txtDatabaseProfile_Validated(object sender, EventArgs e) {
			string newName = txtDatabaseProfile.Text;
			if(newName == originalProfileName || string.IsNullOrEmpty(newName)) return;
			ConnectParameterSet.RenameProfile(originalProfileName, newName);
			// Repopulating also resets originalProfileName, so the next edit compares against the
			// new name.
			PopulateProfileCombo();
		}
		private void newProfileButton_Click(object sender, EventArgs e) {
			string newName;
			do {
				newName = UI.AskString("Enter a name for the new database profile");
				// An empty or null answer abandons creation. A duplicate name asks again.
				if(string.IsNullOrEmpty(newName)) return;
			} while(IsDuplicateName(newName));
			ConnectParameterSet.CreateFromRegistry(newName);
			ShowProfile(newName);
		}
		private void deleteProfileButton_Click(object sender, EventArgs e) {
			if(!UI.UserConfirms("Do you want to delete the database profile '{0}'?",
					cps.DatabaseProfile)) return;
			cps.DeleteFromRegistry();
			profileNames = cps.GetProfileNames();
			// Shows the first remaining profile, or null when none are left.
			ShowProfile(profileNames.Length > 0 ? profileNames[0] : null);
		}
		private void ShowProfile(string profileName) {
			// Order matters: the name is set before reading the stored values, and the bound
			// controls are refreshed before the combo and enabled states are rebuilt.
			cps.DatabaseProfile = profileName;
			cps.ReadFromRegistry();
			RefreshAllFromDataSource();
			PopulateProfileCombo();
			SetEnables();
		}
		private void PopulateProfileCombo() {
			profileNames = cps.GetProfileNames();
			profileCombo.Items.Clear();
			profileCombo.Items.AddRange(profileNames);
			originalProfileName = cps.DatabaseProfile;
			profileCombo.SelectedItem = originalProfileName;
		}
		private void SetEnables() {
			bool needCredentials = !chkIntegratedSecurity.Checked;
			txtUserName.Enabled = needCredentials;
			txtPassword.Enabled = needCredentials;
			txtDomainName.Enabled = chkCreateRootDatabase.Checked;
		}
		private bool IsDuplicateName(string profileName) {
			foreach(string existing in profileNames) {
				// The comparison is exact and case-sensitive.
				if(profileName != existing) continue;
				UI.Warn("The profile name '{0}' is already used - please enter another.", profileName);
				return true;
			}
			return false;
		}
	}
}
