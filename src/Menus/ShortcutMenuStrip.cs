/*
 * Keeps the menu strip from handling command keys re-entrantly: while ProcessCmdKey runs, a nested
 * call reports the key handled without passing it on. Setting the flag from outside likewise
 * swallows every command key until it is set back to false.
 */
using System;
using System.Windows.Forms;

namespace Menus
{
    class ShortcutMenuStrip : System.Windows.Forms.MenuStrip
    {
        private bool m_Processing;

        public ShortcutMenuStrip()
        {
        }

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            if(m_Processing)
                return true;
            try
            {
                m_Processing = true;
                return base.ProcessCmdKey(ref msg, keyData);
            }
            finally
            {
                m_Processing = false;
            }
        }

        public bool GetSuppressShortcuts()
        {
            return m_Processing;
        }

        public void SetSuppressShortcuts(bool value)
        {
            m_Processing = value;
        }
    }
}
