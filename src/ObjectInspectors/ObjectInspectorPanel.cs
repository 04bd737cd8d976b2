/*
 * Hosts a property inspector that fills the panel and feeds it selections, keeping a history of
 * them to move through. Each new source is told it is selected in the active CAD document. Entries
 * after the current history position are then dropped, and the new set is appended and shown.
 * SetSelectedIndex moves through the history. Rebuild passes the shown set to the inspector, or
 * waits for the next paint when there is no handle or no source yet.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using Elvora.ApplicationPlatform;
using Elvora.Cad.View;
using Elvora.FoundationClasses.Undo;
using Elvora.Controls.ObjectInspection.PropertyInspector;
using Elvora.Cad.Foundation;
using Elvora.Robur.Environment;
using Env = Elvora.Robur.Environment.Environment;

namespace ObjectInspectors
{
    class ObjectInspectorPanel : UserControl
    {
        private PropertyInspector m_PropertyView= null;
        private bool m_RefreshMode;
        /// <summary>
        /// The last source given; null until SetSource succeeds, and Rebuild waits while it is
        /// null.
        /// </summary>
        private IEnumerable m_Set;
        private IList m_DisplayedSet;
        private List<IList> m_SelectionHistory;
        private List<KeyValuePair<string, int>> m_PropertyTabIdentifiers;
        private List<string> m_PropertyTabCategoryExtenders;
        /// <summary>
        /// Place of the shown entry in the history; -1 before the first SetSource.
        /// </summary>
        private int m_SelectedIndex;

        private bool m_CategoryInitialize;

        public ObjectInspectorPanel()
        {
            m_SelectionHistory = new List<IList>();
            m_PropertyTabIdentifiers = new List<KeyValuePair<string, int>>();
            m_PropertyTabCategoryExtenders = new List<string>();
            m_SelectedIndex = -1;
            m_PropertyView = new PropertyInspector();
            m_PropertyView.Dock = DockStyle.Fill;
            Controls.Add(m_PropertyView);
        }

        public List<KeyValuePair<string, int>> GetPropertyTabIdentifiers()
        {
            return m_PropertyTabIdentifiers;
        }

        public bool GetShowCategory()
        {
            return m_PropertyView.ShowCategory;
        }

        public IList GetDisplayedSet()
        {
            return m_DisplayedSet;
        }

        public int GetHistoryCount()
        {
            return m_SelectionHistory.Count;
        }

        public int GetSelectedIndex()
        {
            return m_SelectedIndex;
        }

        /// <summary>
        /// The history index is always stored, but the displayed set changes only when the index is
        /// below the history count; the inspector then shows it.
        /// </summary>
        public void SetSelectedIndex(int value)
        {
            m_SelectedIndex = value;
            if (m_SelectionHistory.Count > m_SelectedIndex)
                m_DisplayedSet = m_SelectionHistory[m_SelectedIndex];
            Rebuild();
        }

        public PropertyInspector GetInspector()
        {
            return m_PropertyView;
        }

        public void SetSource(IEnumerable set)
        {
            ICadView view = Env.App.ActiveDocument as ICadView;

            // Without an active CAD view the call is ignored, and the set and history stay
            // unchanged.
            if (view == null)
                return;

            m_Set = set;


            // Every item must be ISelectable; the foreach cast throws on any other item.
            foreach(ISelectable selectable in m_Set)
                selectable.OnSelection(view.Document);
            
            // Arguments are evaluated left to right, so the count uses the incremented index.
            // Example: a history of 4 at index 1 becomes index 2, drops entries 2 and 3, and the
            // add fills place 2. At index -1 nothing is dropped and the first entry goes to place
            // 0.
            m_SelectionHistory.RemoveRange(++m_SelectedIndex, m_SelectionHistory.Count - m_SelectedIndex);

            m_SelectionHistory.Add(new IDIList(m_Set));
            m_DisplayedSet = m_SelectionHistory[m_SelectedIndex];
            
            Rebuild();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (DesignMode)
            {
                e.Graphics.DrawString("PropertyView", Font, System.Drawing.Brushes.Black, 0, 0);
                return;
            }
            // A rebuild deferred by Rebuild runs once here, at the next paint.
            if (m_RefreshMode)
            {
                m_RefreshMode = false;
                Rebuild();
            }
        }

        public void Rebuild()
        {
            if (DesignMode)
            {
                return;
            }
            // Sets the flag so OnPaint retries; the inspector keeps its old set until then.
            if (!IsHandleCreated || m_Set == null)
            {
                m_RefreshMode = true;
                return;
            }
            m_PropertyView.Set = m_DisplayedSet;
        }

        /// <summary>
        /// Runs at most once per panel. It fills the tab identifiers and extender names from the
        /// active document's categories, then sets the flag. The active document must be a CadView,
        /// or the cast throws.
        /// </summary>
        private void SetPropertyTabIdentifiers()
        {
            if (m_CategoryInitialize)
                return;
            CategoryProperties categoryProperties = new CategoryProperties();
            categoryProperties.InitializeCategories(((CadView)Env.App.ActiveDocument).Document);
            ICollection<KeyValuePair<string, int>> layerCategory = categoryProperties.GetPairCategoryInIndexCategory();
            foreach (KeyValuePair<string, int> category in layerCategory)
            {
                m_PropertyTabCategoryExtenders.Add(category.Key);
                m_PropertyTabIdentifiers.Add(category);
            }
            m_CategoryInitialize = true;
        }
    }
}
