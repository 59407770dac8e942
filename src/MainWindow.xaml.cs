using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace TextClock
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        // Initializes the required variables
        #region Variables

        private DispatcherTimer timer;
        private static Dictionary<int, string> Mapping;

        private static string CURRENT_TEXT_TIME = string.Empty;
        /// <summary>
        /// The sequence is 110 letters, exactly 10 rows of 11, and it fills CharGrid row by row.
        /// Its word order must follow the order of words in the phrases, or a word could match a
        /// cell meant for another word.
        /// </summary>
        private static string CHAR_SEQUENCE = "ITRISRAOTENTWENTYPHALFQUARTERFIVEMINUTESXTOBPASTHONETWOTHREEELEVENFOURFIVESIXSEVENQEIGHTNINEJTWELVETENPCOCLOCK";
        private static char[,] CharGrid = new char[10, 11];

        #endregion


        public MainWindow()
        {
            InitializeComponent();

            // Pre renders the characters in the character grid
            #region Initilaize Grid

            InitializeComponent();

            RenderCharGrid();

            #endregion

            // Mapping is static but is rebuilt here. A second MainWindow would replace it rather
            // than add duplicate keys.
            Mapping = new Dictionary<int, string>();

            FillMapping(); //Populates the mapping dictionary with numbers and corresponding textual representation

            // Initializes a dispatcher timer, that will be used to refresh the clock every second
            #region Timer

            timer = new DispatcherTimer();

            // One second is finer than the five-minute steps, so a new phrase shows up within a
            // second of the boundary.
            timer.Interval = new TimeSpan(0, 0, 1);

            timer.Tick += timer_Tick;

            timer.Start();

            #endregion
        }

        // This method will be executed every second by the timer
        // It will refresh the character grid with new highlighted characters
        #region timer_Tick
        private void timer_Tick(object sender, EventArgs e)
        {
            string textForTime = GetTextTime();

            // The text only changes every five minutes, so the grid is redrawn only when the
            // phrase differs. On the first tick CURRENT_TEXT_TIME is still empty, so a reset and
            // highlight always happen at startup.
            if (CURRENT_TEXT_TIME.ToUpper().Equals(textForTime.ToUpper()))
                return;

            CURRENT_TEXT_TIME = textForTime;
            
            // The reset sets every cell back to opacity 1. This clears the opacity-2 marks left by
            // the previous phrase, which would otherwise make cells look already used.
            ResetCharGrid();

            HighlightTextTime(textForTime);
        }

        #endregion

        // This method will reset the character grid i.e reset the color/opacity of all/previously highlighted
        // characters on the character grid
        #region ResetCharGrid
        private void ResetCharGrid()
        {
            for (int i = 0; i < grdChars.Children.Count; i++)
            {
                TextBlock control = ((TextBlock)grdChars.Children[i]);

                control.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.DarkGray);

                control.Opacity = 1;
            }
        }
        #endregion

        // This method will iterate over the character grid and highlight the appropriate characters from the grid
        // denoting the current time (in text)
        #region HighlightTextTime
        private void HighlightTextTime(string time)
        {
            UIElementCollection collection = grdChars.Children;

            // Phrase words are separated by single spaces, and each one must appear in the grid as
            // consecutive letters. "IT" and "IS" are matched the same way as the time words.
            string[] timeFractions = time.Split(' ');

            bool exitLoop = false;

            //If the time doesn't contain the characters Five/Ten, then mark them as flattened with respect to 5/10 (even if written multiple times)

            //For eg, consider the follwing time: "It is five past six" --> This should highlight 'five' in 'five past six' and not in 'minutes'

            bool isFlattenedFive = IsFlattenedWRTFive(time);

            bool isFlattenedTen = IsFlattenedWRTTen(time);


            #region For time intervals

            int flattenedFiveCount = 0;

            int flattenedTenCount = 0;

            #endregion

            #region Evaluate time

            foreach (string timeFraction in timeFractions)
            {
                char[] charArray = timeFraction.ToCharArray();

                List<TextBlock> matches = new List<TextBlock>();

                // Loop through the children of the character grid
                for (int i = 0; i < grdChars.Children.Count; i++)
                {
                    if (exitLoop)
                    {
                        exitLoop = false;

                        break;
                    }

                    TextBlock control = collection[i] as TextBlock;

                    //If the current block is highlighted, skip it
                    if (control.Opacity == 2)
                    {
                        continue;
                    }
                    

                    bool foundMatch = false;
                    
                    List<TextBlock> tempMatches = new List<TextBlock>();

                    if (control.Text.ToUpper().Equals(charArray[0].ToString().ToUpper()))
                    {
                        // Matching runs over the flat child order, left to right and then row by
                        // row, so the grid is treated as one continuous string of letters.
                        for (int charPos = 0; charPos < timeFraction.Length; charPos++)
                        {
                            TextBlock tempControl = collection[i + charPos] as TextBlock;

                            if (!tempControl.Text.ToUpper().Equals(charArray[charPos].ToString().ToUpper()))
                            {
                                foundMatch = false; tempMatches.Clear(); break;
                            }

                            foundMatch = true;

                            tempMatches.Add(tempControl);
                        }

                        if (foundMatch)
                        {
                            #region Highlight text
                            
                            //Explanation for the foll. if-else statement:
                            //IF the time fraction matches 'five' && it has not been flattened wrt five && the time interval is 5-10 (5 mins past or 25 mins past (minutes to))
                            //Only in the 25 mins case, then skip the time fraction (to prevent it from highlighting 'five')

                            if (timeFraction.ToUpper().Equals("FIVE") && !isFlattenedFive && flattenedFiveCount == 0)
                            {
                                flattenedFiveCount = 1;

                                continue;
                            }
                            else if (timeFraction.ToUpper().Equals("TEN") && !isFlattenedTen && flattenedTenCount == 0)
                            {
                                flattenedTenCount = 1;

                                continue;
                            }


                            for (int x = 0; x < tempMatches.Count; x++)
                            {
                                //Change the color and the opacity
                                tempMatches[x].Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);

                                tempMatches[x].Opacity = 2;
                            }

                            //will break from the 'foreach char in grd.children' loop 
                            exitLoop = true;

                            #endregion
                        }
                    }
                }
            }
            #endregion
        }
        #endregion

        // This method is used to check if the time fraction Ten would occur only once (AND not twice)
        // @param time --> Textual representation of the current time
        #region IsFlattenedWRTTen

        private bool IsFlattenedWRTTen(string time)
        {
            time = time.ToUpper();

            int count = CountSubStrings(time, "TEN");

            // Two occurrences mean both the minutes and the hour word are wanted, so each match
            // can be taken in grid order. For "TEN MINUTES TO TEN", both TENs are lit. Zero
            // occurrences leave nothing to skip.
            if (count == 2 || count == 0)
            {
                return true;
            }
            else
            {
                // One occurrence before MINUTES is the minutes word, which is also the first TEN
                // in the grid, so nothing is skipped. For "TEN MINUTES PAST SIX", the first TEN is
                // lit.
                if (time.Contains("MINUTES"))
                    if (time.IndexOf("TEN") < time.IndexOf("MINUTES"))
                        return true;

                return false;
            }
        }

        #endregion

        // This method is used to check if the time fraction Five would occur only once (AND not twice)
        // @param time --> Textual representation of the current time
        #region IsFlattenedWRTFive

        private bool IsFlattenedWRTFive(string time)
        {
            time = time.ToUpper();

            int count = CountSubStrings(time, "FIVE");

            if (count == 2 || count == 0)
            {
                return true;
            }
            else
            {
                if (time.Contains("MINUTES"))
                    if (time.IndexOf("FIVE") < time.IndexOf("MINUTES"))
                        return true;

                return false;
            }
        }

        #endregion

        // This method is main workhorse that generates a text reprsentation of the current time
        #region GetTextTime

        private string TextTime = "IT IS ";

        private DateTime Now { get; set; }

        private string GetTextTime()
        {
            // The prefix is reset on every call because TextTime is a field. Without this, phrases
            // would pile up on each tick.
            TextTime = "IT IS ";

            Now = DateTime.Now;
            int minutes = Now.Minute;
            int hours = Now.Hour;

            // Minutes are bucketed by lower bound. For example, 37 falls in the "< 40" bucket,
            // which reads "TWENTY FIVE MINUTES TO", and from 35 onward the hour shown is the next
            // one.
            if (minutes < 5)
                TextTime = TextTime + GetStringValue(hours) + " OCLOCK";
            else if (minutes < 10)
                TextTime = TextTime + "FIVE MINUTES PAST " + GetStringValue(hours);
            else if (minutes < 15)
                TextTime = TextTime + "TEN MINUTES PAST " + GetStringValue(hours);
            else if (minutes < 20)
                TextTime = TextTime + "A QUARTER PAST " + GetStringValue(hours);
            else if (minutes < 25)
                TextTime = TextTime + "TWENTY MINUTES PAST " + GetStringValue(hours);
            else if (minutes < 30)
                TextTime = TextTime + "TWENTY FIVE MINUTES PAST " + GetStringValue(hours);
            else if (minutes < 35)
                TextTime = TextTime + "A HALF PAST " + GetStringValue(hours);
            else if (minutes < 40)
                TextTime = TextTime + "TWENTY FIVE MINUTES TO " + GetStringValue(hours + 1);
            else if (minutes < 45)
                TextTime = TextTime + "TWENTY MINUTES TO " + GetStringValue(hours + 1);
            else if (minutes < 50)
                TextTime = TextTime + "A QUARTER TO " + GetStringValue(hours + 1);
            else if (minutes < 55)
                TextTime = TextTime + "TEN MINUTES TO " + GetStringValue(hours + 1);
            else
                TextTime = TextTime + "FIVE MINUTES TO " + GetStringValue(hours + 1);

            return TextTime;
        }

        #endregion

        // This method is used to return the textual representation of the hour (between 0s and 23s)
        #region GetStringValue
        private static string GetStringValue(int n)
        {
            //Converting 24hr values to 12hr values
            n = n % 12; //23 --> 11 | 22 --> 10

            // This throws if n has no entry. FillMapping must therefore run before the first tick,
            // which the constructor ensures.
            return Mapping.Where(m => m.Key == n).ToList()[0].Value;
        }
        #endregion

        // This method populates the mapping dictionary with numbers and corresponding textual representation
        #region FillMapping
        private static void FillMapping()
        {
            // Key 0 covers both midnight and noon after the modulo, e.g. 12 % 12 = 0.
            Mapping.Add(0, "TWELVE"); //Because we have already subtracted 12 from n, 12 (12 O'Clock or 12:00) becomes TWELVE not MIDNIGHT
            Mapping.Add(1, "ONE");
            Mapping.Add(2, "TWO");
            Mapping.Add(3, "THREE");
            Mapping.Add(4, "FOUR");
            Mapping.Add(5, "FIVE");
            Mapping.Add(6, "SIX");
            Mapping.Add(7, "SEVEN");
            Mapping.Add(8, "EIGHT");
            Mapping.Add(9, "NINE");
            Mapping.Add(10, "TEN");
            Mapping.Add(11, "ELEVEN");
            Mapping.Add(12, "TWELVE");
        }
        #endregion

        // This method renders the character grid
        #region RenderCharGrid
        private void RenderCharGrid()
        {
            //Fill the fixed (final) character array with the given/static data
            FillCharGrid();

            //How far away should the grid start from the top of the screen?
            int y = 20;

            //Rendering the textblocks
            for (int i = 0; i < CharGrid.GetLength(0); i++)
            {
                //How far away should the grid start from the left of the screen?
                int x = 0;

                for (int j = 0; j < CharGrid.GetLength(1); j++)
                {
                    //Creating a new textblock on the fly
                    TextBlock lbl = new TextBlock();

                    // Names combine row and column without a separator, so "lbl111" can come from
                    // row 1, column 11 or row 11, column 1. Only 0 to 9 and 0 to 10 occur here.
                    // The names are not used for lookup.
                    lbl.Name = "lbl" + i.ToString() + j.ToString();

                    lbl.Text = CharGrid[i, j].ToString();
                    
                    lbl.FontFamily = new System.Windows.Media.FontFamily("Tahoma");
                    
                    lbl.Height = 30;
                    
                    lbl.HorizontalAlignment = HorizontalAlignment.Left;
                    
                    lbl.TextAlignment = TextAlignment.Center;
                    
                    lbl.Margin = new Thickness(x, y, 0, 0);
                    
                    lbl.VerticalAlignment = VerticalAlignment.Top;
                    
                    lbl.Width = 35;
                    
                    lbl.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.DarkGray);
                    
                    // This starts every cell at the "used" mark. It stays that way until the first
                    // tick, which always runs ResetCharGrid before any matching.
                    lbl.Opacity = 2;

                    //Increasing the starting position by 20 before rendering the textblock
                    x+= 20;

                    grdChars.Children.Add(lbl);
                }

                //Increasing the starting position by 20 before going to the next row/going to the next line
                y+=20;
            }
        }
        #endregion

        // This method fills the final/fixed array with the given static data
        #region FillCharGrid
        private static void FillCharGrid()
        {
            char[] charArray = CHAR_SEQUENCE.ToCharArray();

            for (int i = 0; i < charArray.Length; i++)
            {
                // Index 23 goes to row 2, column 1. A longer sequence would throw
                // IndexOutOfRange here.
                CharGrid[i / 11, i % 11] = charArray[i];
            }
        }
        #endregion

        // This method counts no. of times an input string is found within a given string (ignore case)
        #region CountSubStrings
        private static int CountSubStrings(string testString, string testSubstring)
        {
            // Split yields one more piece than there are separators. "FIVE PAST FIVE" split on
            // "FIVE" gives 3 pieces, so the count is 2.
            return (testString.ToUpper().Split(new string[] { testSubstring.ToUpper() }, StringSplitOptions.None).Count() - 1);
        }
        #endregion

        // Delegates dragging the form to the core
        #region Window_MouseLeftButtonDown
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove must be called while the left button is down, which is guaranteed inside
            // this handler.
            DragMove();
        }
        #endregion

        // Closes the form
        #region Button_Click
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        #endregion
    }
}
