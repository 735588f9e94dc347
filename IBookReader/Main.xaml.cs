/*
 * Code-behind for three WPF views that drive the reader window, found by casting
 * Application.Current.MainWindow to NewsInfo. Main optionally embeds a MainWindow control and
 * starts a timer. The timer's first tick runs a background check that records this host and
 * compares a remote version against the assembly version. Main's image handlers swap the content
 * of newsInfo.transitionPresenter, open files, or toggle the window size. StringSearch lists the
 * pages whose text contains a query, and GoPage moves between pages by slider or typed number,
 * both through NewsInfo.GoPage with a zero-based index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Net;
using System.Reflection;
using System.Speech.Synthesis;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml;
using FenleFen;
using MessageBox = System.Windows.Forms.MessageBox;

namespace IBookReader
    {
    public partial class Main
        {
        /// <summary>
        /// Static, so one Bookshelfs instance is created on first use and shared by every Main,
        /// keeping its state between visits.
        /// </summary>
        public static Bookshelfs bookshelfs;
        /// <summary>
        /// Static and created only when ShowHTC is set and it is still null. Writeset dereferences
        /// it whenever ShowHTC is true.
        /// </summary>
        public static MainWindow tianqi;
        QQReader qqReader;
        /// <summary>
        /// Evaluated during construction, so the application's main window must already be a
        /// NewsInfo or constructing Main throws InvalidCastException.
        /// </summary>
        NewsInfo newsInfo = (NewsInfo)Application.Current.MainWindow;
        DispatcherTimer dt = new DispatcherTimer();

        public Main()
            {
            InitializeComponent();
            Loaded += Main_Loaded;
            }

        void Main_Loaded(object sender, EventArgs e)
            {
            if (MainWindow.sett.ShowHTC)
                {
                if (tianqi == null)
                    {
                    tianqi = new MainWindow();
                    tianqi.VerticalAlignment = VerticalAlignment.Top;
                    tianqi.HorizontalAlignment = HorizontalAlignment.Center;
                    weatherGrid.Children.Add(tianqi);
                    // A five-second delay. The check runs only once because Dt_Tick stops the
                    // timer before doing any work.
                    dt.Interval=new TimeSpan(0, 0, 5);
                    dt.Tick += Dt_Tick;
                    dt.Start();
                    
                    }
                }

            // The splash screen closes whether or not the weather control was added.
            SplashDemo.Splasher.CloseSplash();
            // A siteoforigin pack URI resolves against the folder the application was launched
            // from.
            wb.Navigate(new Uri("pack://siteoforigin:,,,/Doc/info/TipPage.html"));
            }

        /// <summary>
        /// Runs on the UI thread. The network work is handed to a BackgroundWorker so the window
        /// stays responsive.
        /// </summary>
        void Dt_Tick(object sender, EventArgs e)
            {
            dt.Stop();
            BackgroundWorker bg = new BackgroundWorker();
            bg.DoWork += Bg_DoWork;
            bg.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on a thread-pool thread. Any failure, such as no network or a missing node, falls
        /// into the empty catch and ends the check without notice.
        /// </summary>
        void Bg_DoWork(object sender, DoWorkEventArgs e)
            {
            try
                {
                string osName;
                // Only major version 5 maps to "XP". Any other value, for example 6 or 10, maps to
                // "WIN7".
                if(Environment.OSVersion.Version.Major.ToString()=="5")
                    osName="XP";
                else
                    osName="WIN7";
                ReadBookly.Users.IntoUsers(Dns.GetHostName(), 
                    ReadBookly.Properties.Settings.Default.ProVersion, osName);
                string cver = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                XmlDocument doc = new XmlDocument();
                // With a null resolver and DtdProcessing.Ignore, no external DTDs or entities are
                // fetched while the document loads.
                doc.XmlResolver = null;
                using (XmlReader reader = XmlReader.Create("https://update.example/Vapp/appupdate.xml",
                    new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
                    {
                    doc.Load(reader);
                    }
                // Takes the first vWpf element. If none exists, the indexer returns null,
                // InnerText throws, and the catch below absorbs it.
                XmlNode xmlnode = doc.GetElementsByTagName("vWpf")[0];
                if (!string.IsNullOrEmpty(xmlnode.InnerText))
                    {
                    if (xmlnode.InnerText != cver)
                        {
                        AskToUpdate();
                        }
                    }
                }
            catch
                {
                }
            dt.Stop();
            
            }

        /// <summary>
        /// Called from the worker thread, so the WinForms message box is shown from that thread. On
        /// OK, Process.Start hands the package URL to the shell's default handler.
        /// </summary>
        void AskToUpdate()
            {
            try
                {
                System.Windows.Forms.DialogResult result = MessageBox.Show("当前版本已有新版本,是否需要更新？", "提示",
                                                                           System.Windows.Forms.MessageBoxButtons.OKCancel,
                                                                           System.Windows.Forms.MessageBoxIcon.Question);
                
                if (result == System.Windows.Forms.DialogResult.OK)
                    {
                    System.Diagnostics.Process.Start("https://update.example/Vapp/Setup/VWpf.zip");
                    }
                }
            catch
                {
                }
            }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
            {
            SysSet sysset = new SysSet();
            sysset.ShowDialog();
            }

        /// <summary>
        /// Returns to the reading view. A FileName longer than four characters counts as a chosen
        /// book. If its content is not loaded yet, NewsInfo's worker is started instead.
        /// RunWorkerAsync throws while the worker is busy, and the catch absorbs that.
        /// </summary>
        private void Image_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
            {
            try
                {
                if(MainWindow.sett.FileName.Length>4)
                    {
                    if (newsInfo.PageContext.BookContent == null)
                        {
                        newsInfo.NewWindowThread.RunWorkerAsync();
                        return;
                        }
                    else
                        {
                        newsInfo.transitionPresenter.Transition = newsInfo.Resources["TS"] as PixelLab.Wpf.Transitions.RotateTransition;
                        newsInfo.transitionPresenter.Content = newsInfo.readingView;

                        }
                    }
                else
                    {
                    System.Windows.MessageBox.Show("书库内暂无图书");
                    return;
                    }
                }
            catch (Exception)
                {
                }
            }

        private void Image_MouseLeftButtonDown_2(object sender, MouseButtonEventArgs e)
            {
            newsInfo.OpenFile();

            }

        /// <summary>
        /// Persists settings. When ShowHTC is true, tianqi must already have been created by
        /// Main_Loaded.
        /// </summary>
        public void Writeset()
            {
            MainWindow.WriteSettings();
            if (MainWindow.sett.ShowHTC)
                {
                tianqi.WriteWeather();
                }
            }

        /// <summary>
        /// Each click opens a new QQReader window, and the field keeps only the latest one.
        /// </summary>
        private void Image_MouseLeftButtonDown_3(object sender, MouseButtonEventArgs e)
            {
            
                qqReader=new QQReader();
                qqReader.Show();
            }

        private void Image_MouseLeftButtonDown_4(object sender, MouseButtonEventArgs e)
            {
            if (bookshelfs == null)
                bookshelfs = new Bookshelfs();
            newsInfo.transitionPresenter.Transition = newsInfo.Resources["DS"] as PixelLab.Wpf.Transitions.DoorTransition;
            newsInfo.transitionPresenter.Content = bookshelfs;
            }

        private void Image_MouseLeftButtonDown_5(object sender, MouseButtonEventArgs e)
            {
            newsInfo.CloseBn();
            }

        /// <summary>
        /// From Normal, maximizes and removes the presenter margin. From any other state, including
        /// Minimized, restores the 48,38,40,30 margin and returns to Normal.
        /// </summary>
        private void Image_MouseLeftButtonDown_6(object sender, MouseButtonEventArgs e)
            {
            if (newsInfo.WindowState == WindowState.Normal)
                {
                newsInfo.WindowState = WindowState.Maximized;
                newsInfo.transitionPresenter.Margin = new Thickness(0);
                return;
                }
            newsInfo.transitionPresenter.Margin = new Thickness(48, 38, 40, 30);
            newsInfo.WindowState = WindowState.Normal;
            }
        }

    public partial class StringSearch
        {
        public StringSearch()
            {
            InitializeComponent();
            }

        private void Image_MouseLeftButtonDown(object sender, RoutedEventArgs e)
            {
            Search();
            }
        /// <summary>
        /// Input that is empty or only whitespace is ignored, but the untrimmed text is what gets
        /// searched. Each page is matched once, at its first occurrence.
        /// </summary>
        void Search()
            {
            if (!string.IsNullOrEmpty(textBox1.Text.Trim()))
                {
                var results = new List<ReadBookly.Book>();
                var newsInfo =(NewsInfo) Application.Current.MainWindow;
                // Assumes a book is loaded, since BookContent is read outside the try.
                for (int i = 0; i < newsInfo.PageContext.BookContent.Count; i++)
                    {
                    try
                        {
                        if (newsInfo.PageContext.BookContent[i].content.IndexOf(textBox1.Text) >= 0)
                            {
                            ReadBookly.Book book = new ReadBookly.Book();
                            try
                            {
                            // The snippet is 15 characters starting at the match. If fewer remain,
                            // Substring throws and the catch keeps the rest of the page instead.
                            // For a 20-character page with the match at 10, the snippet is those
                            // last 10 characters.
                            book.content = newsInfo.PageContext.BookContent[i].content.Substring(
                      newsInfo.PageContext.BookContent[i].content.IndexOf(textBox1.Text), 15);
                            }
                            catch (Exception)
                            {
                                book.content = newsInfo.PageContext.BookContent[i].content.Substring(
                      newsInfo.PageContext.BookContent[i].content.IndexOf(textBox1.Text));
                                
                            }
   
                            // Pages are stored one-based for display.
                            book.Page = i + 1;
                            results.Add(book);
                            }
                        }
                    catch (Exception)
                        {
                        
                        }
                    }
                listbox1.ItemsSource = results;
                if (listbox1.Items != null)
                    textBlock1.Text = "共搜索到" + listbox1.Items.Count + "项";
                }
            }

        /// <summary>
        /// Parses the clicked image's Tag as a one-based page number, then subtracts one for
        /// GoPage's zero-based index.
        /// </summary>
        private void Image_MouseLeftButtonDown_1(object sender, RoutedEventArgs e)
            {
            var newsInfo = (NewsInfo)Application.Current.MainWindow;

            newsInfo.GoPage(int.Parse(((Image)sender).Tag.ToString())-1);
            }

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
            {
            if (e.Key == Key.Return)
                Search();
            }
        }

    public partial class GoPage
        {
        /// <summary>
        /// The slider maximum is the page count, so its values map to pages 1 through Count. The
        /// starting page comes from PageIndex, or from RadBook1.RightPage() when IsAngel is true,
        /// plus one. Setting Value here may raise ValueChanged, which navigates to that same page.
        /// </summary>
        public GoPage()
            {
            InitializeComponent();
            pageSlider.Maximum = ((NewsInfo)Application.Current.MainWindow).PageContext.BookContent.Count;
            if (((NewsInfo)Application.Current.MainWindow).IsAngel == false)
                {
                pageSlider.Value = NewsInfo.PageIndex + 1;
                }
            else
                {
                pageSlider.Value = ((NewsInfo)Application.Current.MainWindow).RadBook1.RightPage() + 1;
                }
            }

        /// <summary>
        /// Input is read as a one-based page. Non-numeric text throws FormatException, which is
        /// swallowed, so nothing happens.
        /// </summary>
        private void Image_MouseLeftButtonDown(object sender, RoutedEventArgs e)
            {
            try
                {
                ((NewsInfo)Application.Current.MainWindow).GoPage(int.Parse(textBox1.Text) - 1);
                }
            catch (Exception)
                {
                
                }
            }

        /// <summary>
        /// The double is truncated before the index is taken, so 3.7 becomes page 3, which is index
        /// 2.
        /// </summary>
        private void pageSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
            {
            try
            {((NewsInfo)Application.Current.MainWindow).GoPage((int)e.NewValue-1);
            }
            catch (Exception)
            {
            
            }
            }
        }
    }
