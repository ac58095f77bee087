/*
 * Backs an editable text node with an Android EditText that callers assign, and reports its
 * current text. Editing start and end are kept as one-shot flags set by keyboard visibility
 * changes. Each flag is cleared when it is read, so a poller sees each change only once.
 */
using System;
using MediaComponentCore = Renmevik.Component.MediaCore;
using Android.Graphics.Drawables;
using Android.Widget;
using Renmevik.Component.Media;
using Android.Graphics;

namespace Renmevik.Component.MonoDroidMedia
{
  public class TextVisualObject : Component.MediaCore.VisualObjectBase,
        MediaComponentCore.IEditableTextVisualObject
  {
        public TextVisualObject(string id)
          : base(id)
        {
            m_hasEditingStarted = false;
            m_hasEditingEnded = false;
        }

      protected override void DisposeDerived()
      {
      }

    #region IVisualObject Members

      protected override void Invalidate ()
      {
      }

    #endregion


      /// <summary>
      /// Gets/Sets the native text view
      /// </summary>
      public EditText TextView
      {
          get { return m_textView; }
          set { m_textView = value; }
      }

      /// <summary>
      /// Gets the current content of the native text view
      /// </summary>
      public string EditedText
      {
          // With no view assigned, an empty string is returned instead of null.
          get 
          {
              if (m_textView != null)
              {
                  return m_textView.Text;
              }
              return string.Empty;
          }
      }

      public bool HasEditingStarted
      {
          // Reading resets the flag, so only the first reader after the keyboard appears gets
          // true; later reads return false until it appears again.
          get
          {
              bool hasEditingStarted = m_hasEditingStarted;
              m_hasEditingStarted = false;
              return hasEditingStarted;
          }
      }

      public bool HasEditingEnded
      {
          // Reading resets the flag, so only the first reader after the keyboard hides gets true.
          get 
          {
              bool hasEditingEnded = m_hasEditingEnded;
              m_hasEditingEnded = false;
              return hasEditingEnded;
          }
      }

      private EditText m_textView;
      private bool m_hasEditingStarted;
      private bool m_hasEditingEnded;

      /// <summary>
      /// Showing the keyboard sets started and clears ended; hiding does the opposite, so at most
      /// one flag is set at a time.
      /// </summary>
      private void KeyboardManager_KeyboardVisibilityChanged(bool isVisible)
      {
          if (isVisible)
          {
              m_hasEditingStarted = true;
              m_hasEditingEnded = false;
          }
          else
          {
              m_hasEditingStarted = false;
              m_hasEditingEnded = true;
          }
      }

      private void m_doneButton_Clicked(object sender, EventArgs e)
      {
      }
  }
}
