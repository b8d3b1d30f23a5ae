/*
 * Implements a searchable combo box: a text box plus a popup list filtered from SearchList. Every
 * user edit counts the items that contain the text, ignoring case. That count sets the error
 * state, the listed items, whether the popup opens, and whether SearchMatch or SearchMismatch
 * fires. _ignoreTextChanges keeps text set from code from starting a search. _focusTarget tells
 * toggleButton_Checked whether to move focus itself. Return, mouse up and Escape commit or dismiss
 * the selection through ListSelectItem and ShowPopup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace Teltarex.VsIde.AvrStudio.Utils
{
    public delegate void SearchMatchDelegate(string match);

    public partial class SearchComboBox : UserControl
    {
        /// <summary>
        /// The CLR setter also sets listBox.ItemsSource. WPF bindings and SetValue do not go
        /// through this wrapper, so only assignments through the property update the list box.
        /// </summary>
        public static DependencyProperty SearchListProperty = DependencyProperty.Register("SearchList", typeof(List<string>), typeof(SearchComboBox));
        public List<string> SearchList
        {
            get
            {
                return (List<string>)GetValue(SearchListProperty);
            }
            set
            {
                SetValue(SearchListProperty, value);
                listBox.ItemsSource = value;
            }
        }

        public static DependencyProperty ErrorBorderBrushProperty = DependencyProperty.Register("ErrorBorderBrush", typeof(Brush), typeof(SearchComboBox));
        public Brush ErrorBorderBrush
        {
            get
            {
                return (Brush)GetValue(ErrorBorderBrushProperty);
            }
            set
            {
                SetValue(ErrorBorderBrushProperty, value);
            }
        }


        public static DependencyProperty IsErrorProperty = DependencyProperty.Register("IsError", typeof(bool), typeof(SearchComboBox));
        public bool IsError
        {
            get
            {
                return (bool)GetValue(IsErrorProperty);
            }
            set
            {
                SetValue(IsErrorProperty, value);
            }
        }

        /// <summary>
        /// SearchMatch receives the list item as it is cased in SearchList, and SearchMismatch
        /// receives the typed query. Both are called without a null check, so they must be assigned
        /// before text changes or a list selection.
        /// </summary>
        public SearchMatchDelegate SearchMatch;
        public SearchMatchDelegate SearchMismatch;

        /// <summary>
        /// While true, textBox_TextChanged returns at once, so text written by code does not search
        /// or notify.
        /// </summary>
        private bool _ignoreTextChanges = false;

        /// <summary>
        /// Auto lets toggleButton_Checked choose focus. NoChange leaves focus alone. TextBox and
        /// ListBox are focused by ShowPopup itself.
        /// </summary>
        private enum FocusTarget
        {
            NoChange = 0,
            Auto = 1,
            TextBox = 2,
            ListBox = 3,
            NextControl = 4
        }
        private FocusTarget _focusTarget = FocusTarget.Auto;
        /// <summary>
        /// Set only while SetText runs with OnlyIfUnique. It lets an exact match win even when the
        /// query is also contained in other items.
        /// </summary>
        private bool _matchIfPossible = false;

        public enum NotifyMode
        {
            Never = 0,
            OnlyIfUnique = 1
        }

        /// <summary>
        /// Validate(false) sets IsError to true, but the last line sets it back, so the control
        /// starts without the error state.
        /// </summary>
        public SearchComboBox()
        {
            InitializeComponent();

            Validate(false);
            ErrorBorderBrush = Brushes.Crimson;
            IsError = false;
        }

        /// <summary>
        /// Example: SearchList {"ATmega8", "ATmega88"} and SetText("atmega8", OnlyIfUnique). Two
        /// items contain the text, _matchIfPossible is true, and one item is equal, so
        /// SearchMatch("ATmega8") fires. Without an exact match, SearchMismatch fires instead. Both
        /// flags are cleared at the end in either mode.
        /// </summary>
        public void SetText(string text, NotifyMode mode = NotifyMode.Never)
        {
            if (mode == NotifyMode.Never)
            {
                _ignoreTextChanges = true;
                textBox.Text = text;
            }

            if (mode == NotifyMode.OnlyIfUnique)
            {
                _ignoreTextChanges = true;
                textBox.Text = text;
                _ignoreTextChanges = false;

                _matchIfPossible = true;
                // Null sender and arguments are fine because the handler reads neither.
                textBox_TextChanged(null, null);
            }

            _ignoreTextChanges = false;
            _matchIfPossible = false;
        }

        private void NotifyMatch(string match)
        {
            SearchMatch(match);
        }

        /// <summary>
        /// Two items that differ only in case both equal the query, so the count is 2 and the
        /// result is false.
        /// </summary>
        private bool IsMatch(string query)
        {
            if (SearchList.Count(n => n.ToLower() == query.ToLower()) != 1) return false;
            return true;
        }

        /// <summary>
        /// Every string contains the empty string, so empty text counts every item and lands in the
        /// default branch when the list has two or more items.
        /// </summary>
        private int Matches(string query)
        {
            return SearchList.Count(n => n.ToLower().Contains(query.ToLower()));
        }

        private string GetMatchedString(string query)
        {
            // Single throws unless exactly one item equals the query, so callers first check
            // IsMatch.
            return SearchList.Single(n => n.ToLower() == query.ToLower());
        }

        public void Validate(bool valid)
        {
            IsError = !valid;
        }

        /// <summary>
        /// The count of items containing the query picks the branch. 1 means the single candidate
        /// is committed only when it equals the query. 0 closes the popup. More than 1 keeps the
        /// popup open with the filtered items unless SetText asked for a match.
        /// </summary>
        private void textBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (_ignoreTextChanges) return;

            string query = textBox.Text;
            int matches = Matches(query);

            switch (matches)
            {
                case 1:
                    if (IsMatch(query))
                    {
                        Validate(true);
                        listBox.ItemsSource = SearchList;
                        // IsMatch has already guaranteed exactly one equal item, so this index is
                        // never -1.
                        listBox.SelectedIndex = SearchList.FindIndex(n => n.ToLower().Equals(query.ToLower()));
                        ShowPopup(false, FocusTarget.TextBox);
                        NotifyMatch(GetMatchedString(query));
                    }
                    else
                    {
                        Validate(false);
                        // The first filtered item is preselected, so Return or a click commits it
                        // through ListSelectItem.
                        listBox.ItemsSource = SearchList.FindAll(n => n.ToLower().Contains(query.ToLower()));
                        listBox.SelectedIndex = 0;
                        ShowPopup(true, FocusTarget.NoChange);
                        SearchMismatch(query);
                    }
                    break;

                case 0:
                    {
                        Validate(false);
                        ShowPopup(false, FocusTarget.NoChange);
                        SearchMismatch(query);
                    }
                    break;

                default:
                    {
                        if (_matchIfPossible)
                        {
                            if (IsMatch(query))
                            {
                                Validate(true);
                                listBox.ItemsSource = SearchList;
                                listBox.SelectedIndex = SearchList.FindIndex(n => n.ToLower().Equals(query.ToLower()));
                                ShowPopup(false, FocusTarget.TextBox);
                                NotifyMatch(GetMatchedString(query));
                            }
                            else
                            {
                                Validate(false);
                                listBox.ItemsSource = SearchList.FindAll(n => n.ToLower().Contains(query.ToLower()));
                                listBox.SelectedIndex = 0;
                                ShowPopup(true, FocusTarget.NoChange);
                                SearchMismatch(query);
                            }
                        }
                        else
                        {
                            // Typing "ATmega8" with "ATmega88" also listed marks the text valid,
                            // but it still fires SearchMismatch; the match is reported only after
                            // the item is chosen from the list.
                            Validate(IsMatch(query));
                            listBox.ItemsSource = SearchList.FindAll(n => n.ToLower().Contains(query.ToLower()));
                            listBox.SelectedIndex = 0;
                            ShowPopup(true, FocusTarget.NoChange);
                            SearchMismatch(query);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// The target is stored before IsChecked changes, so toggleButton_Checked, if that change
        /// raises it, skips its Auto focusing. Resetting to Auto afterwards lets later clicks on
        /// the toggle button focus by the Auto rule.
        /// </summary>
        private void ShowPopup(bool show, FocusTarget target)
        {
            _focusTarget = target;

            toggleButton.IsChecked = show;
            switch (target)
            {
                case FocusTarget.ListBox:
                    {
                        listBox.Focus();
                        if (listBox.SelectedItem != null)
                        {
                            listBox.ScrollIntoView(listBox.SelectedItem);
                        }
                    }
                    break;

                case FocusTarget.TextBox:
                    textBox.Focus();
                    break;
            }

            _focusTarget = FocusTarget.Auto;
        }

        /// <summary>
        /// Commits only while the popup is open and an item is selected. The text is written with
        /// changes suppressed so no new search runs, and the full list is restored. The text is
        /// selected in every case, even when nothing was committed.
        /// </summary>
        private void ListSelectItem()
        {
            if (listBox.SelectedItem != null && popUp.IsOpen)
            {
                string selectedText = listBox.SelectedItem.ToString();
                _ignoreTextChanges = true;
                textBox.Text = selectedText;
                Validate(true);
                listBox.ItemsSource = SearchList;
                ShowPopup(false, FocusTarget.TextBox);
                _ignoreTextChanges = false;
                NotifyMatch(selectedText);
            }
            textBox.SelectAll();
        }

        /// <summary>
        /// On opening in Auto mode the list gets focus and scrolls to the selected item. On closing
        /// in Auto mode the text box gets focus.
        /// </summary>
        private void toggleButton_Checked(object sender, RoutedEventArgs e)
        {
            if (toggleButton.IsChecked == true)
            {
                popUp.IsOpen = true;
                if (_focusTarget == FocusTarget.Auto)
                {
                    listBox.Focus();
                    if (listBox.SelectedItem != null)
                    {
                        listBox.ScrollIntoView(listBox.SelectedItem);
                    }
                }
            }
            else
            {
                popUp.IsOpen = false;
                if (_focusTarget == FocusTarget.Auto) textBox.Focus();
            }
        }

        /// <summary>
        /// Down opens the popup and moves focus into the list, Escape closes it and keeps focus in
        /// the text box, and Return commits the selected list item.
        /// </summary>
        private void textBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down) ShowPopup(true, FocusTarget.ListBox);
            if (e.Key == Key.Escape) ShowPopup(false, FocusTarget.TextBox);
            if (e.Key == Key.Return)
            {
                ListSelectItem();
            }
        }

        private void listBox_MouseUp(object sender, MouseButtonEventArgs e)
        {
            ListSelectItem();
        }

        private void listBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ListSelectItem();
            }
            if (e.Key == Key.Escape)
            {
                ShowPopup(false, FocusTarget.TextBox);
                textBox.SelectAll();
            }
        }

        /// <summary>
        /// The window whose moves the popup follows while the control is loaded, and the handler
        /// that follows them; Unloaded removes it again.
        /// </summary>
        private Window _parentWindow;
        /// <summary>
        /// The handler is kept so that Unloaded can remove the same delegate instance that Loaded
        /// added.
        /// </summary>
        private EventHandler _parentWindowMoved;

        /// <summary>
        /// Window.GetWindow returns null when the control is not inside a Window, and then no
        /// handler is attached.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var parentWindow = Window.GetWindow(this);

            if (parentWindow != null)
            {
                _parentWindow = parentWindow;
                parentWindow.LocationChanged += _parentWindowMoved = (_, __) =>
                {
                    // Shift the popup horizontally by 1 pixel to trick it into updating its location on screen.
                    var offset = popUp.HorizontalOffset;
                    // The second assignment restores the old offset, so the net offset does not
                    // change, but the popup recomputes its screen position after the window moves.
                    popUp.HorizontalOffset = offset + 1;
                    popUp.HorizontalOffset = offset;
                };
            }
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (_parentWindow != null) _parentWindow.LocationChanged -= _parentWindowMoved;
            _parentWindow = null;
        }

        /// <summary>
        /// The popup closes when focus leaves, unless focus moved into the popup itself. NoChange
        /// keeps ShowPopup from pulling focus back.
        /// </summary>
        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            if (!popUp.IsKeyboardFocusWithin) ShowPopup(false, FocusTarget.NoChange);
        }
    }
}
