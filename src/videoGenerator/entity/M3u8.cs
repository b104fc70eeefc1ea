/*
 * Holds one playlist's parsed state: its Fragment list, a discontinuity flag, a type string, a
 * command string and an audio flag. All are plain properties with no checks and only the fields'
 * default values.
 */
using System;
using System.Collections.Generic;

namespace videoGenerator.entity
{
    public class M3u8
    {
        private List<Fragment> fragments;
        public List<Fragment> Fragments
        {
            get { return fragments; }
            set { fragments = value; }
        }
        private bool dISCONTINUITY;
        public bool DISCONTINUITY
        {
            get { return dISCONTINUITY; }
            set { dISCONTINUITY = value; }
        }
        private string type;
        public string Type
        {
            get { return type; }
            set { type = value; }
        }
        private string cmd;
        public string Cmd
        {
            get { return cmd; }
            set { cmd = value; }
        }

        private bool isAudio;
        public bool IsAudio
        {
            get { return isAudio; }
            set { isAudio = value; }
        }
    }
}
