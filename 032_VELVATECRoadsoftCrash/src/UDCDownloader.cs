/*
 * Downloads UD-10 images as PDF files from a WCF service into a temp-folder cache, and reports
 * progress and results through events. A public Download call resets the per-run lists and the
 * stored exception, then starts a loop on a thread pool thread that calls DownloadUD10File for
 * each ID. That method returns a nonempty cached file directly; otherwise DownloadFromWebservice
 * writes the images, and ConcatenateFiles merges them with MergePDFFiles when there are several.
 * Each ID is put in either the downloaded list or the invalid list, and Completed hands both lists
 * and any caught exception to listeners.
 */
using JALLETEC.TCRSWCFServices.BusinessServices;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Security;
using System.Threading;

namespace VELVATEC.Roadsoft.Crash
{

	#region classes
	public class UD10DownloaderStatusEventArgs : EventArgs
	{
		/// <summary>
		/// Filled from the integer division n*100/total, so a run over three IDs reports 33, 66 and
		/// 100.
		/// </summary>
		public int PctDone { get; set; }
		public string Message { get; set; }

		public UD10DownloaderStatusEventArgs(int pctDone, string message) : base()
		{
			PctDone = pctDone;
			Message = message;
		}
	}

	public class UD10DownloaderCompletedEventArgs : EventArgs
	{
		public Exception DownloadException { get; set; }
		/// <summary>
		/// Returns the first path in DownloadedFileList, or an empty string when that list is null
		/// or empty.
		/// </summary>
		public string DownloadedFile
		{ 
			get
			{
				string f = string.Empty;
				if ((DownloadedFileList != null) && (DownloadedFileList.Count > 0))
				{
					f = DownloadedFileList[0];
				}
				return f;
			}
		}
		public List<string> DownloadedFileList { get; set; }
		public List<int> InvalidUD10List { get; set; }

		public UD10DownloaderCompletedEventArgs(List<string> downloadedFileList, List<int> invalidUD10List, Exception ex) : base()
		{
			DownloadedFileList = downloadedFileList;
			InvalidUD10List = invalidUD10List;
			DownloadException = ex;
		}
	}

	#endregion

	public class UD10Downloader
    {
		#region constants

		/// <summary>
		/// Subfolder of the system temp path where each PDF is cached as &lt;id&gt;.pdf.
		/// </summary>
		public static readonly string UD10TEMPFOLDER = "UD10Download";

		#endregion

		#region fields

		private const string USERNAME = "<USERNAME>";
		private const string PASSWORD = "<PASSWORD>";

		/// <summary>
		/// Holds the latest exception caught during a run; public Download calls clear it, and it
		/// is passed to Completed.
		/// </summary>
		private Exception			_Exception;
		private List<string>		_DownloadedFileList;
		private List<int>			_InvalidUD10List;
		private List<int>			_UD10sToDownload;
		private CrashModuleSettings _Settings;

		#endregion

		#region properties
		public string TempFolder { get; }

		#endregion

		#region events

		#region completed event

		public delegate void UD10DownloaderCompletedEventHandler(Object sender, UD10DownloaderCompletedEventArgs args);
		public event UD10DownloaderCompletedEventHandler Completed;
		/// <summary>
		/// The args wrap the current list objects themselves, so handlers see exactly what the run
		/// filled.
		/// </summary>
		private void OnCompleted(Exception ex)
		{
			Completed?.Invoke(this, new UD10DownloaderCompletedEventArgs(_DownloadedFileList, _InvalidUD10List, ex));
		}

		private void OnCompleted()
		{
			OnCompleted(null);
		}

		#endregion

		#region statusUpdated event

		public delegate void UD10DownloaderStatusEventHandler(Object sender, UD10DownloaderStatusEventArgs args);
		public event UD10DownloaderStatusEventHandler StatusUpdated;

		private void OnStatusUpdated(int pct, string msg)
		{
			StatusUpdated?.Invoke(this, new UD10DownloaderStatusEventArgs(pct, msg));
		}

		#endregion

		#endregion

		#region constructors
		/// <summary>
		/// The other constructors chain here. The list given here is stored, but every public
		/// Download call replaces it with its own argument.
		/// </summary>
		public UD10Downloader(CrashModuleSettings settings, List<int> ud10List)
		{
			_Settings = settings;
			_UD10sToDownload = ud10List;
			_InvalidUD10List = new List<int>();
			_DownloadedFileList = new List<string>();
			TempFolder = Path.Combine(Path.GetTempPath(), UD10TEMPFOLDER);

			// create a temporary folder to store the downloaded files
			if (!Directory.Exists(TempFolder))
			{
				Directory.CreateDirectory(TempFolder);
			}
		}

		public UD10Downloader(CrashModuleSettings settings, int ud10)
			: this(settings, new List<int> { ud10 })
		{ }

		public UD10Downloader(CrashModuleSettings settings)
			: this(settings, new List<int>())
		{ }

		#endregion

		#region methods
		/// <summary>
		/// Returns at once; results arrive only through StatusUpdated and Completed. The folder
		/// check repeats the constructor's because the folder may have been removed since then.
		/// </summary>
		private void Download()
		{
			// create a temporary folder to store the downloaded files
			if (!Directory.Exists(TempFolder))
			{
				Directory.CreateDirectory(TempFolder);
			}

			ThreadStart asyncProcess = new ThreadStart(() =>
			{
				try
				{
					bool errorOccurred = false;
					int n = 0;
					int tot = _UD10sToDownload.Count;
					foreach (int ud10 in _UD10sToDownload)
					{
						n++;
						string tempFile = string.Empty;
						// After the first failure no further service calls are made; a remaining
						// ID counts as downloaded only if a nonempty cached file already exists.
						if (errorOccurred == false)
						{
							// Status is raised before the work, so the first of three IDs already
							// reports 33 percent. An empty list never enters the loop, so a total
							// of zero is never divided by.
							OnStatusUpdated((n * 100 / tot), string.Format("UD-10 #{0} ({1} of {2})", ud10, n, tot));
							try
							{
								tempFile = DownloadUD10File(ud10);
							}
							catch (Exception exc)
							{
								// The failing ID keeps an empty tempFile and so lands in the
								// invalid list.
								_Exception = exc;
								errorOccurred = true;
							}
						}
						else
						{
							OnStatusUpdated((n * 100 / tot), string.Format("skipping UD-10 #{0} ({1} of {2})", ud10, n, tot));
							string tempFolder = Path.Combine(TempFolder, ud10.ToString() + ".pdf");
							if (File.Exists(tempFolder))
							{
								if (new FileInfo(tempFolder).Length > 0)
								{
									tempFile = tempFolder;
								}
							}
						}

						// Each ID that gets this far goes into exactly one of the two lists.
						if (!string.IsNullOrEmpty(tempFile))
						{
							_DownloadedFileList.Add(tempFile);
						}
						else
						{
							_InvalidUD10List.Add(ud10);
						}
					}
				}
				catch (Exception ex)
				{
					// Also catches exceptions thrown by StatusUpdated handlers; any IDs not yet
					// processed then appear in neither list.
					_Exception = ex;
				}
				return;
			});

			// begin the async process.
			asyncProcess.BeginInvoke(ar =>
			{
				try
				{
					asyncProcess.EndInvoke(ar);
					// Completed is raised on the pool thread that runs this callback, so UI
					// handlers must marshal to their own thread.
					OnCompleted(_Exception);
				}
				catch (Exception exc)
				{
					throw new Exception("Exception thrown ending the async download process", exc);
				}
				return;
			}, null);
		}

		public void Download(List<int> ud10List)
		{
			// Fresh list objects mean that args from an earlier Completed keep their own lists
			// untouched.
			_UD10sToDownload = ud10List;
			_InvalidUD10List = new List<int>();
			_DownloadedFileList = new List<string>();
			_Exception = null;
			Download();
		}

		public void Download(int ud10)
		{
			Download(new List<int> { ud10 });
		}

		/// <summary>
		/// A nonempty &lt;id&gt;.pdf is returned without calling the service, while a zero-length
		/// one is fetched again. An empty return value marks the ID invalid.
		/// </summary>
		private string DownloadUD10File(int ud10)
		{
			string tempFile = Path.Combine(TempFolder, ud10.ToString() + ".pdf");
			if (File.Exists(tempFile))
			{
				if (new FileInfo(tempFile).Length != 0)
				{
					return tempFile;
				}
			}

			int numFiles;
			if (!DownloadFromWebservice(ud10, TempFolder, out numFiles))
				return string.Empty;

			// if the number of files > 1 we have to concatenate the pages that were downloaded
			// from the web service
			if (numFiles > 1)
			{
				// Several images arrive as <id>_1.pdf to <id>_n.pdf and are merged into <id>.pdf;
				// a single image was already written to <id>.pdf.
				ConcatenateFiles(numFiles, ud10, ref tempFile);
			}

			return tempFile;
		}

		private void ConcatenateFiles(int numFiles, int ud10, ref string tempFile)
		{
			List<string> individualFiles = new List<string>();

			// The names must match those written by DownloadFromWebservice, numbered from 1 up to
			// numFiles.
			for (int i = 1; i <= numFiles; i++)
			{
				individualFiles.Add(Path.Combine(TempFolder, ud10.ToString() + "_" + i.ToString() + ".pdf"));
			}

			// merge the pdfs
			MergePDFFiles(individualFiles, tempFile);

			// delete the pdfs that were merged
			foreach (string file in individualFiles)
			{
				// A file that cannot be deleted is only traced, so cleanup never fails the
				// download.
				try
				{
					File.Delete(file);
				}
				catch (Exception ex)
				{
					Trace.WriteLine(string.Format("Swallowed exception ({0}) deleting temp files: {1}", ex.GetType().Name, ex.ToString()), typeof(UD10Downloader).Name);
				}
			}
		}

		/// <summary>
		/// Pages are appended in list order, so sources of 2 and 3 pages give a 5-page output. Any
		/// existing output file is deleted first, and a source that fails to open throws before
		/// anything is saved.
		/// </summary>
		public static void MergePDFFiles(List<string> pdfFiles, string mergedFileName)
		{
			// open the documents
			List<PdfDocument> pdfList = new List<PdfDocument>();

			// delete the output file if it exists
			if (File.Exists(mergedFileName))
			{
				File.Delete(mergedFileName);
			}

			foreach (string file in pdfFiles)
			{
				// PdfSharp only allows pages to be copied into another document from a document
				// opened in Import mode.
				pdfList.Add(PdfReader.Open(file, PdfDocumentOpenMode.Import));
			}

			using (PdfDocument output = new PdfDocument())
			{
				foreach(PdfDocument pdfDoc in pdfList)
				{
					for (int i = 0; i < pdfDoc.PageCount; i++)
					{
						output.AddPage(pdfDoc.Pages[i]);
					}
				}

				output.Save(mergedFileName);
			}
		}

		private bool DownloadFromWebservice(int ud10No, string tempFolder, out int numFiles)
		{
			UD10Package package = new UD10Package();
			numFiles = 0;

			string JALLETECUrl = "https://crashimages-a.example/imageservice/UD10ImageBusinessService.svc/Proxy";
			string BRILALINUrl = "https://crashimages-b.example/imageservice/UD10ImageBusinessService.svc/Proxy";
			string uriString = "";

			// The setting chooses between two fixed service endpoints.
			if(_Settings.UseMSPUD10Service)
			{
				uriString = BRILALINUrl;
			}
			else
			{
				uriString = JALLETECUrl;
			}

			Uri address = new Uri(uriString);
			WSHttpBinding binding = new WSHttpBinding();
			binding.Name = "proxyHttpEndpoint";
			// HTTPS secures the channel while the user name and password travel inside the SOAP
			// message, so the transport carries no client credential.
			binding.Security.Mode = SecurityMode.TransportWithMessageCredential;
			binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
			binding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.None;
			binding.Security.Transport.Realm = "";
			binding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
			binding.Security.Message.AlgorithmSuite = SecurityAlgorithmSuite.Default;
			binding.CloseTimeout = TimeSpan.FromMinutes(1);
			binding.OpenTimeout = TimeSpan.FromMinutes(1);
			binding.ReceiveTimeout = TimeSpan.FromMinutes(10);
			binding.SendTimeout = TimeSpan.FromMinutes(1);
			binding.BypassProxyOnLocal = false;
			binding.HostNameComparisonMode = HostNameComparisonMode.StrongWildcard;
			binding.MaxBufferPoolSize = 524288;
			// Replies larger than 5,000,000 bytes are rejected, and the ten-minute ReceiveTimeout
			// above allows for slow image transfers.
			binding.MaxReceivedMessageSize = 5000000;
			binding.MessageEncoding = WSMessageEncoding.Text;
			binding.TextEncoding = System.Text.Encoding.UTF8;
			binding.UseDefaultWebProxy = true;
			binding.AllowCookies = false;
			binding.ReaderQuotas.MaxDepth = 32;
			binding.ReaderQuotas.MaxStringContentLength = 8192;
			binding.ReaderQuotas.MaxArrayLength = 5000000;
			binding.ReaderQuotas.MaxBytesPerRead = 4096;
			binding.ReaderQuotas.MaxNameTableCharCount = 16384;

			// ServicePointManager settings are process-wide, so forcing TLS 1.2 here also applies
			// to other HTTP connections the application opens afterwards.
			System.Net.ServicePointManager.Expect100Continue = true;
			System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

			var endpoint = new EndpointAddress(address);
			UD10ImageBusinessServiceClient proxy = new UD10ImageBusinessServiceClient(binding, endpoint);

			try
			{
				string tempFile = Path.Combine(tempFolder, ud10No.ToString() + ".pdf");
				short options = 0;

				// our userName and password
				proxy.ClientCredentials.UserName.UserName = USERNAME;
				proxy.ClientCredentials.UserName.Password = PASSWORD;

				package = proxy.GetUD10Forms(ud10No, options);

				// check the results returned for the string "Images returned: " to make sure we actually
				// got something from the service...
				if (string.Compare(package.Results, 0, "Images returned: ", 0, 17) == 0)
				{
					// write the results to disk.
					using (FileStream f = new FileStream(tempFile, FileMode.Create))
					{
						using (BinaryWriter writer = new BinaryWriter(f))
						{
							// This first pass writes the bytes of all images back to back into
							// <id>.pdf; with several images the merge later deletes and replaces
							// that file.
							for (int index = 0; index < package.UD10s.Length; index++)
							{
								Byte[] buffer = new byte[package.UD10s[index].UD10Image.Length];
								buffer = package.UD10s[index].UD10Image;
								writer.Write(buffer);
							}
						}
					}

					// check how many files we should have written in case we need to concatenate them
					for (int i = 0; i < package.UD10s.Length; i++)
					{
						Byte[] buffer = new byte[package.UD10s[i].UD10Image.Length];
						buffer = package.UD10s[i].UD10Image;

						// true if we have more than one file temp file to write
						bool concatFiles = package.UD10s.Length > 1;
						// Counts the images written: three images yield <id>_1.pdf to <id>_3.pdf
						// and numFiles 3, while a single image keeps the plain name and overwrites
						// <id>.pdf with itself alone.
						numFiles = numFiles + 1;

						// if we're to concat the files, make the name slightly different
						if (concatFiles == true)
						{
							tempFile = Path.Combine(tempFolder, ud10No.ToString() + "_" + numFiles.ToString() + ".pdf");
						}

						// write the results to disk.
						using (FileStream f = new FileStream(tempFile, FileMode.Create))
						{
							using (BinaryWriter writer = new BinaryWriter(f))
							{
								writer.Write(buffer);
							}
						}
					}
					return true;
				}
				// A reply whose Results lacks the 17-character prefix checked above returns false,
				// and the caller then treats the ID as invalid.
				return false;
			} // try
			catch (Exception ex)
			{
				// need to rethrow so that calling code can catch since we're in an async process.
				throw new Exception("Exception downloading UD-10 image from state.", ex);
			}
		}

		public bool UD10downloaded(int UD10)
		{
			// checks the tmp folder to see if the specified UD10 was previously downloaded
			string tempFile = Path.Combine(TempFolder, UD10.ToString() + ".pdf");
			// Checks existence only; unlike DownloadUD10File, it does not treat a zero-length file
			// as missing.
			return Directory.Exists(TempFolder) && File.Exists(tempFile);
		}

		public bool AllUD10downloaded(List<int> UD10s)
		{
			// The fold uses &&, so checks stop at the first missing ID, and an empty list yields
			// true.
			return UD10s.Aggregate(true, (Current, pdf) => Current && UD10downloaded(pdf));
		}

		#endregion

	}
}
