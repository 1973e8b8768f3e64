using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Common;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace VELVATEC.Roadsoft.Map
{
  public partial class SplashForm : RSLDCBaseForm
  {
    /// <summary>
    /// Static, so every splash instance draws from one generator instead of reseeding per form.
    /// </summary>
    static Random _RandomNumGenerator = new Random();
    /// <summary>
    /// Lower-cased, trimmed path of the picture now shown; set only after the image loads
    /// successfully.
    /// </summary>
    string _PicFile;
    FileRatings _FileRatings;


    [FlagsAttribute]
    public enum Mode
    {
      ApplicationStartup = 0,
      Details = 1,
      HideClose = 2,
      Topmost = 3,
    }

    #region constructor

    private SplashForm()
    {
      // This call is required by the Windows Form Designer.
      InitializeComponent();
    }

    public SplashForm(Mode displayMode): this()
    {
      if ((displayMode & Mode.ApplicationStartup) == Mode.ApplicationStartup)
      {
      }
      // The close box is shown unless the HideClose bit is set in the flags.
      ControlBox = !((displayMode & Mode.HideClose) == (Mode.HideClose));
      TopMost = ((displayMode & Mode.Topmost) == Mode.Topmost);

      _CopyrightLabel.Text = CoreUtils.CopyrightInfo;
    }

    #endregion
    /// <summary>
    /// Failures while centering are only traced, so a layout problem never stops the splash from
    /// opening.
    /// </summary>
    private void SplashForm_Load(object sender, EventArgs e)
    {
      try
      {
        CenterToScreen();
      }
      catch (Exception ex)
      {
        Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") during Form_Load: " + ex.ToHumanReadableString(), typeof(SplashForm).Name);
      }
    }

    private void SplashForm_Shown(object sender, EventArgs e)
    {
    }


    /// <summary>
    /// Opens the file with its associated program. The delegate runs on a thread-pool thread and
    /// waits there for the process to exit, so the UI thread is never blocked; EndInvoke in the
    /// callback completes the asynchronous call.
    /// </summary>
    private void ViewImage(string file)
    {
      MethodInvoker readprocess = () =>
      {
        using (Process p = Process.Start(file))
          if (p != null) p.WaitForExit();
      };
      readprocess.BeginInvoke(ar => readprocess.EndInvoke(ar), null);
    }

    private void copySplashImageURLToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
    {
    }

    private void gimmeAnotherToolStripMenuItem_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Calls to this method are removed by the compiler unless DEBUG is defined.
    /// </summary>
    [ConditionalAttribute("DEBUG")]
    private void SetPicAndRating()
    {
      // Makes the form fully opaque, overriding the designer's 0.85 so the picture is seen
      // clearly.
      Opacity = 100.0;
      _SplashImage.ContextMenuStrip = _DebugContextMenuStrip;
      string file = String.Empty;
      try
      {
        //I tried throwing a debug splashscreen in memory, but it didn't work, seemed to mess with the multi-threaded loading of the map.
        //So I went old-schoool.  Eye-roll if you will.
        string filedir = @"T:\Roadsoft\Software\RSDevSplashScreens";

        // Returns early for users outside that domain, so the form keeps the designer's image.
        if (!System.Environment.UserDomainName.EqualsIgnoreCase("LTAP"))
          return;

        if (!System.IO.Directory.Exists(filedir))
          return;

        _FileRatings = new FileRatings(Path.Combine(filedir, "ratings.dat"));

        // Per-user roaming file listing pictures already shown, one path per line.
        string seenfile = SharedUtils.RoamingAppDataPath + "xtmptmptmp.dat";
        List<string> alreadySawTheseFiles = new List<string>();
        if (File.Exists(seenfile))
          alreadySawTheseFiles.AddRange(File.ReadAllLines(seenfile));

        List<string> files = new List<string>(Directory.GetFiles(filedir, "*.jpg"));
        files.AddRange(Directory.GetFiles(filedir, "*.png"));
        files.AddRange(Directory.GetFiles(filedir, "*.gif"));
        // Paths are normalized so they compare equal to the lower-cased entries written to the
        // seen list.
        files = files.Select(f => f.Trim().ToLower()).ToList();

        //Get rid of the ones that showed up already:
        List<string> unshownFiles = files.Where(f => !alreadySawTheseFiles.Contains(f)).ToList();
        // Once every picture has been shown, the seen list is cleared on disk and the full set
        // becomes eligible again.
        if (unshownFiles.Count <= 0)
        {
          //Start over
          alreadySawTheseFiles.Clear();
          File.WriteAllLines(seenfile, alreadySawTheseFiles.ToArray());
          unshownFiles = files;
        }

        int fileIndex = _RandomNumGenerator.Next(unshownFiles.Count);
        file = unshownFiles[fileIndex];
        alreadySawTheseFiles.Add(file);
        // The seen list is saved before the image loads, so a picture that fails to load still
        // counts as shown.
        File.WriteAllLines(seenfile, alreadySawTheseFiles.ToArray());

        Image im = Image.FromFile(file);

        // Tall pictures are scaled to 800 pixels high with the aspect ratio kept; for example,
        // 1600x1200 gives a factor of 0.6667 and a width of 1066 after truncation.
        if (im.Size.Height > 800)
        {
          int newheight = 800;
          decimal factor = (decimal)newheight / (decimal)im.Size.Height;
          int newwidth = (int)((decimal)im.Size.Width * factor);

          Bitmap bmp = new Bitmap(newwidth, newheight);
          using (Graphics g = Graphics.FromImage(bmp))
          {
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;
            g.DrawImage(im, new Rectangle(0, 0, newwidth, newheight));
          }
          _SplashImage.Image = bmp;
        }
        else
        {
          _SplashImage.Image = im;
        }

        _PicFile = file;
      }
      catch (Exception ex)
      {
        Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to be cool: " + ex.ToHumanReadableString(), typeof(SplashForm).Name);
      }
    }

    /// <summary>
    /// Each line of the data file holds a file name followed by user-rating pairs, with fields
    /// separated by DELIM and each user split from the rating by RATINGDELIN.
    /// </summary>
    private class FileRatings
    {
      string _DataFile;
      Dictionary<string, Dictionary<string, int>> _Ratings;
      const char DELIM = '|';
      const char RATINGDELIN = 'ಠ';

      /// <summary>
      /// Creates an empty data file if none exists, then loads every rating into memory.
      /// </summary>
      public FileRatings(string dataFile)
      {
        this._DataFile = dataFile;
        //make sure teh stupid file exists:
        if (!File.Exists(dataFile))
          File.WriteAllText(dataFile, String.Empty);

        this._Ratings = new Dictionary<string, Dictionary<string, int>>();
        ParseDataFile(this._DataFile);
      }

      /// <summary>
      /// Domain-qualified user name; it keys this user's ratings and is the content written into
      /// the lock file.
      /// </summary>
      private string Username
      {
        [DebuggerStepThrough]
        get { return System.Environment.UserDomainName + "\\" + System.Environment.UserName; }
      }

      private string LockFile
      {
        [DebuggerStepThrough]
        get { return (this._DataFile + ".lck"); }
      }

      internal Dictionary<string, Dictionary<string, int>> Ratings
      {
        [DebuggerStepThrough]
        get { return this._Ratings; }
      }

      /// <summary>
      /// Returns null, not an empty map, for a file with no ratings.
      /// </summary>
      internal Dictionary<string, int> this[string filename]
      {
        [DebuggerStepThrough]
        get { return this._Ratings.ContainsKey(filename) ? this._Ratings[filename] : null; }
      }

      /// <summary>
      /// Returns 0 for an unrated file. A file whose line had no valid pairs has an empty map, and
      /// Average throws on it.
      /// </summary>
      public double AverageRating(string filename)
      {
        double avgRating = 0;
        if (this._Ratings.ContainsKey(filename))
        {
          Dictionary<string, int> filerating = this._Ratings[filename];
          avgRating = filerating.Values.Average();
        }
        return avgRating;
      }


      public int GetMyRating(string filename)
      {
        return GetRating(filename, Username);
      }

      /// <summary>
      /// Returns 0 when either the file or the user has no entry.
      /// </summary>
      public int GetRating(string filename, string user)
      {
        int rating = 0;
        if (_Ratings.ContainsKey(filename))
        {
          Dictionary<string, int> filerating = this._Ratings[filename];
          if (filerating.ContainsKey(user))
          {
            rating = filerating[user];
          }
        }
        return rating;
      }

      /// <summary>
      /// Lines with no rating field are skipped, as are pairs that do not split into exactly two
      /// parts or whose rating is not an integer. A repeated file name or a repeated user on one
      /// line makes Add throw.
      /// </summary>
      private void ParseDataFile(string dataFile)
      {
        _Ratings.Clear();
        using (FileStream fs = File.Open(dataFile, FileMode.OpenOrCreate, FileAccess.Read))
        {
          using (var sr = new StreamReader(fs))
          {
            while (!sr.EndOfStream)
            {
              string line = sr.ReadLine();
              string[] fileratings = line.Split(new char[] { DELIM }, StringSplitOptions.RemoveEmptyEntries);
              if (fileratings.Length >= 2)
              {
                string filename = fileratings[0];
                Dictionary<string, int> rating = new Dictionary<string, int>();
                for (int i = 1; i < fileratings.Length; i++)
                {
                  string userrating = fileratings[i];
                  string[] arr = userrating.Split(new string[] { RATINGDELIN.ToString() }, StringSplitOptions.RemoveEmptyEntries);
                  if (arr.Length == 2)
                  {
                    //user = arr[0], rating = arr[1]
                    int outrating = -1;
                    if (Int32.TryParse(arr[1], out outrating))
                    {
                      rating.Add(arr[0], outrating);
                    }
                  }
                }
                _Ratings.Add(filename, rating);
              }
            }
          }
        }
      }

      /// <summary>
      /// Wait for a lock on the file, then update.
      /// </summary>
      public void SetMyRating(string filename, int rating)
      {
        // Polls every 250 ms for up to 5 seconds for another user's lock file to go away.
        DateTime beginwait = DateTime.UtcNow;
        TimeSpan waited = TimeSpan.Zero;
        TimeSpan maxwait = TimeSpan.FromSeconds(5);

        //Wait for lock
        while (waited < maxwait && File.Exists(LockFile))
        {
          Thread.Sleep(250);
          waited = DateTime.UtcNow - beginwait;
        }

        // On timeout the warning names the user recorded in the lock file, if it still exists, and
        // the rating is dropped.
        if (waited >= maxwait)
        {
          if (File.Exists(LockFile))
          {
            string whoops = File.ReadAllText(LockFile);
            MessageBox.Show("Waited more than 5 seconds trying to acquire the lock on the ratings datafile.  " + whoops + " has it locked. WTF?", "Go blame " + whoops, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          }
          else
          {
            MessageBox.Show("Waited more than 5 seconds trying to acquire the lock on teh ratings datafile.  No idea who has the lock.", "NO RATING FOR YOU!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
          }
          return;
        }

        //So, we've got no lock waiting, surprisingly.
        try
        {
          //lock it!
          File.WriteAllText(LockFile, Username);
          //While the file is locked, reread the file
          ParseDataFile(this._DataFile);
          //update the rating
          if (!_Ratings.ContainsKey(filename))
            _Ratings.Add(filename, new Dictionary<string, int>());
          Dictionary<string, int> filerating = _Ratings[filename];
          if (filerating.ContainsKey(Username))
          {
            filerating[Username] = rating;
          }
          else
          {
            filerating.Add(Username, rating);
          }
          //write the new file

          StringBuilder sb = new StringBuilder();
          // Rewrites the whole file in the parsed format. Each pair ends with DELIM, and the
          // trailing empty field is dropped by RemoveEmptyEntries when the file is read back.
          foreach (string otherfile in _Ratings.Keys)
          {
            sb.Append(otherfile + DELIM);
            filerating = _Ratings[otherfile];
            foreach (string user in filerating.Keys)
            {
              sb.Append(user + RATINGDELIN + filerating[user].ToString() + DELIM);
            }
            sb.Append(System.Environment.NewLine);
          }
          File.WriteAllText(this._DataFile, sb.ToString());
        }
        finally
        {
          // Deletes the lock even when the update throws, so later writers are not held for the
          // full wait.
          File.Delete(LockFile);
        }
      }
    }
  }
}
