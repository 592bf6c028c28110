using UnityEngine;

/// <summary>
/// Background music. CurrentTrack names the track last switched to; an AudioSource on the same
/// object, if any, is restarted on each switch.
/// </summary>
public class BGMusicHandler : MonoBehaviour {

	public const string RoomTrack = "room";
	public const string BossTrack = "boss";
	public const string GameOverTrack = "gameover";
	public const string ResurrectTrack = "resurrect";
	public const string AfterChuckFightTrack = "afterchuckfight";

	public string CurrentTrack = RoomTrack;

	private string trackBeforeResurrect = RoomTrack;

	public void SwitchToBossTracks() {
		Switch(BossTrack);
	}

	public void SwitchToRoomTracks() {
		Switch(RoomTrack);
	}

	public void SwitchToGameOver() {
		if (CurrentTrack != GameOverTrack) {
			trackBeforeResurrect = CurrentTrack;
		}
		Switch(GameOverTrack);
	}

	public void SwitchToRessurect() {
		if (CurrentTrack != GameOverTrack && CurrentTrack != ResurrectTrack) {
			trackBeforeResurrect = CurrentTrack;
		}
		Switch(ResurrectTrack);
	}

	/// <summary>
	/// Back to the track that played before the hero died.
	/// </summary>
	public void SwitchBackFromRessurect() {
		Switch(trackBeforeResurrect);
	}

	public void SwitchToAfterChuckFight() {
		Switch(AfterChuckFightTrack);
	}

	public void SwitchToNextLevelAfterChuckFight() {
		Switch(RoomTrack);
	}

	private void Switch(string track) {
		CurrentTrack = track;
		AudioSource source = GetComponent<AudioSource>();
		if (source != null) {
			source.Stop();
			source.Play();
		}
	}
}
