using tea = System.Collections.Generic.List<string>;
using Attribute = Elvora.Dwg.Cad.Attribute;
using Elvora.Smt;
using Elvora.ApplicationEnvironment;
using Elvora.ApplicationPlatform;
using Elvora.Cad.View;
using Elvora.Cad.Foundation;
using Elvora.FoundationClasses;
using Elvora.Controls;
using Elvora.Plt.Objects;
using Elvora.Robur.Controls;
using Elvora.Robur.Pbl;
using Elvora.Robur.Plt;
using Elvora.Robur.Session.State;
using Elvora.Robur.Session;
using Elvora.Robur.SelectMode;
using Elvora.Robur.Tools;
using Tools = Elvora.Robur.Tools.Tools;
using Elvora.Robur.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using dsc = Elvora.Robur.DialogSessions.Commands;
using System.Windows;

using m = System.Windows.Media;

namespace Elvora.Robur.Notes
{
    public partial class NoteLayer : CadViewLayer
    {
        /// <summary>
        /// Selection set that holds nothing: Count is 0 and the enumerators return null. Every
        /// object reports as enabled, owned and selected, so callers must not enumerate it.
        /// </summary>
        class NoteSelectionSet : SelectionSet
        {
            #region Other Methods

            public override int Count
            {
                get { return 0; }
            }

            public override void Clear() { }

            public override void Erase() { }

            public override IEnumerator GetEnumerator()
            {
                return null;
            }

            public override IEnumerable<KeyValuePair<double, object>> GetObjectsAtPoint(Vector3D a, Predicate<object> match, int b)
            {
                return null;
            }

            public override void GetObjectsByFrame(Elvora.Cad.View.Hints.FrameSelectType a, RectangleD b, Predicate<object> match, Action<object> action)
            {
            }

            public override void GetObjectsByPolygon(Elvora.Cad.View.Hints.FrameSelectType a, List<Vector2D> pointsList, Predicate<object> match, Action<object> action)
            {
            }

            public override IEnumerable GetSelectable()
            {
                return null;
            }

            public override bool IsEnable(object a)
            {
                return true;
            }

            public override bool IsOwned(object a)
            {
                return true;
            }

            public override bool IsSelected(object a)
            {
                return true;
            }

            public override void Select(object a, bool b) { }

            /// <summary>
            /// Returns the grips of the first Note from GetList while the current layer is enabled.
            /// Only "POINT" and "ALIGN DIRECTION" keys are recognised; anything else gives null.
            /// </summary>
            public override IEnumerable<IGrip> GetObjectGrips(object a)
            {
                Object id = null;
                foreach (Note a1 in GetList(id, false))
                {
                    if (!view.Window.CurrentLayer.IsEnabled)
                        continue;

                    if (a is string)
                    {
                        if ((string)a == "POINT")
                        {
                            return a1.PointGrips;
                        }

                        if ((string)a == "ALIGN DIRECTION")
                        {
                            return a1.AlignDirectionGrips;
                        }
                    }
                }

                return null;
            }

            /// <summary>
            /// Enumerator over a string list. It starts before the first item; a null list yields
            /// nothing, and Current is null when out of range.
            /// </summary>
            internal class StringListEnumerator : IEnumerator
            {
                private IList<string> m_list;
                private int m_index;

                #region Properties

                public object Current
                {
                    get
                    {
                        if (m_list != null && m_index >= 0 && m_index < m_list.Count)
                            return m_list[m_index];
                        return null;
                    }
                }

                #endregion

                #region Other Methods

                public bool MoveNext()
                {
                    m_index++;
                    return m_list != null && m_index < m_list.Count;
                }

                public void Reset()
                {
                    m_index = -1;
                }

                #endregion

                #region Constructors

                public StringListEnumerator(IList<string> list)
                {
                    this.m_list = list;

                    m_index = -1;
                }
                #endregion

            }
            #endregion
        }
    }
}
