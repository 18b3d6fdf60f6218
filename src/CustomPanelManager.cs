using UnityEngine;

public class CustomPanelManager : MonoBehaviour {
	public void UnlockAchievement (string achievementId) {
		Social.ReportProgress (achievementId, 100.0f, (bool success) => {
			Debug.Log ("Achievement " + achievementId + (success ? " unlocked" : " not unlocked"));
		});
	}

	public void ShowAchievementsUI () {
		Social.ShowAchievementsUI ();
	}
}
