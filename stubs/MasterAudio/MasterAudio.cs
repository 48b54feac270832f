// Stand-in for Master Audio's MasterAudio mixer (DarkTonic.MasterAudio): sound groups with variations,
// buses and playlist controllers kept as state only, no sound. The host sets it up with AddBus / AddGroup /
// AddPlaylistController; sounds play for their variation's length in frame time (ticked through
// Host.AddTicker with Time.deltaTime) and fades progress over frames. Everything is cleared on Host.OnReset.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        static readonly List<MasterAudioGroup> groups = new List<MasterAudioGroup>();
        public static readonly List<GroupBus> GroupBuses = new List<GroupBus>();
        internal static readonly List<PlaylistController> playlistControllers = new List<PlaylistController>();
        public static readonly List<PlaySoundResult> PlayingSounds = new List<PlaySoundResult>();
        public static readonly List<string> FiredCustomEvents = new List<string>();
        public static event System.Action<string, Transform> CustomEventReceived;
        public static bool IsMixerPaused { get; private set; }
        public static float MasterVolumeLevel { get; set; } = 1f;
        public static float PlaylistMasterVolume { get; set; } = 1f;
        static int _generation;
        static bool _ticking;

        static MasterAudio() { Host.OnReset += Clear; }

        static void Clear()
        {
            groups.Clear(); GroupBuses.Clear(); playlistControllers.Clear(); PlayingSounds.Clear(); FiredCustomEvents.Clear();
            CustomEventReceived = null;
            IsMixerPaused = false; MasterVolumeLevel = 1f; PlaylistMasterVolume = 1f;
            _generation++; _ticking = false;
        }

        // ---- host setup ----
        public static GroupBus AddBus(string busName)
        {
            var b = GrabBusByName(busName);
            if (b == null) GroupBuses.Add(b = new GroupBus { busName = busName });
            return b;
        }

        // A group on a bus (created if new; null or "" for none) with variations (name, length in seconds).
        public static MasterAudioGroup AddGroup(string groupName, string busName, params (string variation, float length)[] variations)
        {
            if (!string.IsNullOrEmpty(busName)) AddBus(busName);
            var g = new MasterAudioGroup { name = groupName, busName = busName };
            foreach (var (v, len) in variations) g.variations.Add(new SoundGroupVariation { name = v, length = len });
            groups.RemoveAll(x => x.name == groupName);
            groups.Add(g);
            return g;
        }

        // Adds a playlist of clip names to the named controller, creating the controller if new.
        public static PlaylistController AddPlaylistController(string controllerName, string playlistName, params string[] songs)
        {
            var pc = FindController(controllerName);
            if (pc == null) playlistControllers.Add(pc = new PlaylistController { name = controllerName });
            var p = new PlaylistController.Playlist { playlistName = playlistName };
            p.songs.AddRange(songs);
            pc.playlists.Add(p);
            return pc;
        }

        public static MasterAudioGroup GrabGroup(string groupName) => groups.Find(g => g.name == groupName);
        public static GroupBus GrabBusByName(string busName) => string.IsNullOrEmpty(busName) ? null : GroupBuses.Find(b => b.busName == busName);
        static PlaylistController FindController(string name) => playlistControllers.Find(p => p.name == name);
        internal static bool AnyGroupSoloed => groups.Exists(g => g.isSoloed);

        public static List<string> RuntimeSoundGroupNames => groups.ConvertAll(g => g.name);

        // ---- sound effects ----
        // Null when the group is unknown, has no variations, or has no variation named `clip`
        // (no name: a random variation).
        public static PlaySoundResult PlaySound(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string clip = null)
            => Play(sType, volumePercentage, pitch, delaySoundTime, clip, null);

        public static void PlaySoundAndForget(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null)
            => Play(sType, volumePercentage, pitch, delaySoundTime, variationName, null);

        public static void PlaySound3DAtTransformAndForget(string sType, Transform sourceTrans, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null)
            => Play(sType, volumePercentage, pitch, delaySoundTime, variationName, sourceTrans);

        // Like the call above, but the sound moves with the transform.
        public static void PlaySound3DFollowTransformAndForget(string sType, Transform sourceTrans, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null)
        {
            var r = Play(sType, volumePercentage, pitch, delaySoundTime, variationName, sourceTrans);
            if (r != null) r.followsTransform = true;
        }

        static PlaySoundResult Play(string groupName, float volume, float? pitch, float delay, string variationName, Transform at)
        {
            var g = GrabGroup(groupName);
            if (g == null || g.variations.Count == 0) return null;
            var v = variationName == null ? g.variations[UnityEngine.Random.Range(0, g.variations.Count)] : g.variations.Find(x => x.name == variationName);
            if (v == null) return null;
            var r = new PlaySoundResult { ActingVariation = v, SoundPlayed = true, group = g, transform = at, volumePercentage = volume, pitch = pitch ?? v.pitch, delayRemaining = delay };
            PlayingSounds.Add(r);
            EnsureTicking();
            return r;
        }

        public static bool IsSoundGroupPlaying(string sType) => PlayingSounds.Exists(s => s.group.name == sType && s.IsPlaying);

        static void StopWhere(System.Predicate<PlaySoundResult> match)
        {
            foreach (var s in PlayingSounds) if (match(s)) s.isFinished = true;
            PlayingSounds.RemoveAll(match);
        }

        public static void StopAllOfSound(string sType) => StopWhere(s => s.group.name == sType);
        public static void StopBus(string busName) => StopWhere(s => s.group.busName == busName);
        public static void StopAllSoundsOfTransform(Transform sourceTrans) => StopWhere(s => s.transform != null && s.transform == sourceTrans);
        public static void StopSoundGroupOfTransform(Transform sourceTrans, string sType) => StopWhere(s => s.transform != null && s.transform == sourceTrans && s.group.name == sType);

        public static void MuteGroup(string sType, bool shouldCheckMuteStatus = true) { var g = GrabGroup(sType); if (g != null) g.isMuted = true; }
        public static void SoloGroup(string sType, bool shouldCheckMuteStatus = true) { var g = GrabGroup(sType); if (g != null) g.isSoloed = true; }
        public static void UnsoloGroup(string sType, bool shouldCheckMuteStatus = true) { var g = GrabGroup(sType); if (g != null) g.isSoloed = false; }
        public static void PauseSoundGroup(string sType) { var g = GrabGroup(sType); if (g != null) g.isPaused = true; }
        public static void UnpauseSoundGroup(string sType) { var g = GrabGroup(sType); if (g != null) g.isPaused = false; }

        public static void FadeSoundGroupToVolume(string sType, float newVolume, float fadeTime, System.Action completionCallback = null)
        {
            var g = GrabGroup(sType);
            if (g == null) return;
            if (fadeTime <= 0f) { g.fade = null; g.groupMasterVolume = newVolume; completionCallback?.Invoke(); return; }
            g.fade = new VolumeFade { from = g.groupMasterVolume, to = newVolume, duration = fadeTime, onDone = completionCallback };
            EnsureTicking();
        }

        // Sets the pitch of one variation (or all), and of its sounds playing now.
        public static void ChangeVariationPitch(string sType, bool changeAllVariations, string variationName, float pitch)
        {
            var g = GrabGroup(sType);
            if (g == null) return;
            foreach (var v in g.variations)
            {
                if (!changeAllVariations && v.name != variationName) continue;
                v.pitch = pitch;
                foreach (var s in PlayingSounds) if (s.ActingVariation == v) s.pitch = pitch;
            }
        }

        // ---- buses and mixer ----
        public static void SetBusVolumeByName(string busName, float newVolume) { var b = GrabBusByName(busName); if (b != null) b.volume = newVolume; }
        public static void MuteBus(string busName) { var b = GrabBusByName(busName); if (b != null) b.isMuted = true; }
        public static void UnmuteBus(string busName, bool shouldCheckMuteStatus = true) { var b = GrabBusByName(busName); if (b != null) b.isMuted = false; }

        public static void PauseMixer() => IsMixerPaused = true;
        public static void UnpauseMixer() => IsMixerPaused = false;
        public static void StopMixer() => StopWhere(s => true);

        public static void FireCustomEvent(string customEventName, Transform originObject, bool logDupe = true)
        {
            FiredCustomEvents.Add(customEventName);
            CustomEventReceived?.Invoke(customEventName, originObject);
        }

        // ---- playlists (by controller name; unknown names are ignored) ----
        public static void StartPlaylist(string playlistControllerName, string playlistName, string clipName = null) => FindController(playlistControllerName)?.StartPlaylist(playlistName, clipName);
        public static void StartPlaylistOnClip(string playlistControllerName, string clipName) => FindController(playlistControllerName)?.TriggerPlaylistClip(clipName);
        public static void TriggerPlaylistClip(string playlistControllerName, string clipName) => FindController(playlistControllerName)?.TriggerPlaylistClip(clipName);
        public static void TriggerNextPlaylistClip(string playlistControllerName) => FindController(playlistControllerName)?.PlayNextSong();
        public static void TriggerRandomPlaylistClip(string playlistControllerName) => FindController(playlistControllerName)?.PlayRandomSong();
        public static void PausePlaylist(string playlistControllerName) => FindController(playlistControllerName)?.PausePlaylist();
        public static void UnpausePlaylist(string playlistControllerName) => FindController(playlistControllerName)?.UnpausePlaylist();
        public static void StopPlaylist(string playlistControllerName) => FindController(playlistControllerName)?.StopPlaylist();
        public static void UnmutePlaylist(string playlistControllerName) => FindController(playlistControllerName)?.UnmutePlaylist();
        public static void MuteAllPlaylists() { foreach (var p in playlistControllers) p.MutePlaylist(); }
        public static void UnmuteAllPlaylists() { foreach (var p in playlistControllers) p.UnmutePlaylist(); }
        public static void FadePlaylistToVolume(string playlistControllerName, float targetVolume, float fadeTime) => FindController(playlistControllerName)?.FadeToVolume(targetVolume, fadeTime);

        // ---- frame time ----
        internal static void EnsureTicking()
        {
            if (_ticking) return;
            _ticking = true;
            int gen = _generation;
            Host.AddTicker(() => Tick(gen));
        }

        static bool Tick(int gen)
        {
            if (gen != _generation) return false;
            // Sounds and fades advance by scaled frame time here, so Time.timeScale slows or
            // freezes them, unlike Unity's AudioSource playback, which timeScale does not slow.
            float dt = Time.deltaTime;
            bool fading = false;
            foreach (var g in groups)
                if (g.fade != null)
                {
                    var f = g.fade;
                    g.groupMasterVolume = f.Step(dt);
                    if (f.done) { g.fade = null; f.onDone?.Invoke(); } else fading = true;
                }
            foreach (var p in playlistControllers)
                if (p.fade != null)
                {
                    p.PlaylistVolume = p.fade.Step(dt);
                    if (p.fade.done) p.fade = null; else fading = true;
                }
            foreach (var s in PlayingSounds.ToArray())
            {
                if (IsMixerPaused || s.group.isPaused) continue;
                float left = dt;
                if (s.delayRemaining > 0f)
                {
                    s.delayRemaining -= dt;
                    if (s.delayRemaining > 0f) continue;
                    left = -s.delayRemaining;
                    s.delayRemaining = 0f;
                }
                s.time += left * Mathf.Abs(s.pitch);
                if (s.time >= s.ActingVariation.length) { s.isFinished = true; PlayingSounds.Remove(s); }
            }
            _ticking = fading || PlayingSounds.Count > 0;
            return _ticking;
        }
    }
}
