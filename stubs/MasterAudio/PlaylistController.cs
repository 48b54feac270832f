// Stand-in for Master Audio's PlaylistController: a named music player holding playlists of clip names.
// The current clip plays until changed or stopped (songs have no length here); volume fades over frames.
using System.Collections.Generic;

namespace DarkTonic.MasterAudio
{
    public class PlaylistController
    {
        public class Playlist
        {
            public string playlistName;
            public readonly List<string> songs = new List<string>();
        }

        public static List<PlaylistController> Instances => MasterAudio.playlistControllers;

        public string name;
        public readonly List<Playlist> playlists = new List<Playlist>();
        public Playlist currentPlaylist;
        public string currentClip;
        public bool isPlaying, isPaused, isMuted;
        public float PlaylistVolume = 1f;
        internal VolumeFade fade;

        public float EffectiveVolume => isPlaying && !isPaused && !isMuted ? PlaylistVolume * MasterAudio.PlaylistMasterVolume : 0f;

        Playlist Active => currentPlaylist ?? (playlists.Count > 0 ? playlists[0] : null);

        // Switches to the named playlist and plays clipName (no name: its first clip) from it; nothing
        // changes if either is unknown.
        public bool StartPlaylist(string playlistName, string clipName)
        {
            var p = playlists.Find(x => x.playlistName == playlistName);
            clipName ??= p?.songs.Find(_ => true);
            if (p == null || !p.songs.Contains(clipName)) return false;
            currentPlaylist = p;
            Play(clipName);
            return true;
        }

        // Plays the clip from the current playlist; nothing changes if it is not in it.
        public bool TriggerPlaylistClip(string clipName)
        {
            var p = Active;
            if (p == null || !p.songs.Contains(clipName)) return false;
            currentPlaylist = p;
            Play(clipName);
            return true;
        }

        public void PlayNextSong()
        {
            var p = Active;
            if (p == null || p.songs.Count == 0) return;
            currentPlaylist = p;
            Play(p.songs[(p.songs.IndexOf(currentClip) + 1) % p.songs.Count]);
        }

        // A random song of the current playlist, other than the current one when there is a choice.
        public void PlayRandomSong()
        {
            var p = Active;
            if (p == null || p.songs.Count == 0) return;
            currentPlaylist = p;
            var choices = p.songs.FindAll(s => s != currentClip);
            if (choices.Count == 0) choices = p.songs;
            Play(choices[UnityEngine.Random.Range(0, choices.Count)]);
        }

        void Play(string clip) { currentClip = clip; isPlaying = true; isPaused = false; }

        public void PausePlaylist() { if (isPlaying) isPaused = true; }
        public void UnpausePlaylist() { isPaused = false; }
        public void StopPlaylist() { isPlaying = false; isPaused = false; currentClip = null; }
        public void MutePlaylist() { isMuted = true; }
        public void UnmutePlaylist() { isMuted = false; }

        public void FadeToVolume(float targetVolume, float fadeTime)
        {
            if (fadeTime <= 0f) { fade = null; PlaylistVolume = targetVolume; return; }
            fade = new VolumeFade { from = PlaylistVolume, to = targetVolume, duration = fadeTime };
            MasterAudio.EnsureTicking();
        }
    }
}
