/*
 * Keeps a stack of navigation entries and shows or hides a back button to match it. Add pushes an
 * entry and shows the button. Clear empties the stack and hides the button. A button click raises
 * Back with the newest entry, then pops it. The button is hidden once the stack is empty. Current
 * reads the newest entry without removing it.
 */
using System;
using System.Collections.Generic;

using DevComponents.DotNetBar;
using PrireNor.PM.BusinessEntities.EventArgs;

namespace PrireNor.PM.UI.Logic
{
    public class HistoryManager
    {
        #region Instance Variables

        private ButtonItem backButton;
        private Stack<BaseElementEventArgs> historyStack;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor receiving the back <see cref="ButtonItem"/>
        /// </summary>
        public HistoryManager(ButtonItem backButton)
        {
            // A null button is rejected at once, because the constructor subscribes to its Click
            // event.
            if (backButton == null)
                throw new ArgumentException("The back button can't be null", "backButton");

            this.backButton = backButton;
            this.backButton.Click += new EventHandler(this.onBackButtonClick);
            this.historyStack = new Stack<BaseElementEventArgs>();
        }

        #endregion

        #region Properties

        #endregion

        #region Events

        public event EventHandler<BaseElementEventArgs> Back;

        #endregion

        #region Methods

        protected virtual void OnBack(BaseElementEventArgs e)
        {
            if (this.Back != null)
                this.Back(this, e);
        }

        public BaseElementEventArgs Current
        {
            get
            {
                if (this.historyStack.Count > 0)
                    return this.historyStack.Peek();
                else
                    return null;
            }
        }

        public void Add(BaseElementEventArgs item)
        {
            this.historyStack.Push(item);
            this.backButton.Visible = true;
        }

        public void Clear()
        {
            this.historyStack.Clear();
            this.backButton.Visible = false;
        }

        private void onBackButtonClick(object sender, EventArgs e)
        {
            if (this.historyStack.Count > 0)
            {
                BaseElementEventArgs evtArgs = this.historyStack.Peek();
                // Back handlers run while the entry is still on the stack, so Current inside a
                // handler returns the same entry that was passed in.
                this.OnBack(evtArgs);

                // The pop follows the raise, so an exception thrown by a handler leaves the entry
                // and the button visibility unchanged.
                this.historyStack.Pop();
                if (this.historyStack.Count == 0)
                    this.backButton.Visible = false;
            }
        }
        #endregion
    }
}
