/*
 * Downloads one HTTP resource into a file under the given directory, optionally in several byte
 * ranges fetched in parallel by background threads. The constructor does the whole job
 * synchronously: it first probes the length and pre-sizes the file, then starts one SegmentWorker
 * per range. It then polls a shared finished flag while a 500 ms timer reports speed and
 * percentage through the callback. Workers share downloadedBytes, finishedSegments and the thread
 * lists with the owner under syncRoot, and a failed worker restarts its own range from where it
 * stopped, up to maxAttempts.
 */
namespace Downloader
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Runtime.CompilerServices;
	using System.Threading;
	using System.Timers;
	using Stubs;
	using videoGenerator;
	using videoGenerator.entity;

	internal partial class SegmentedDownloader
	{
		/// <summary>
		/// Counts segments that either completed or gave up after maxAttempts; when it reaches
		/// segmentCount, isFinished is set.
		/// </summary>
		private int finishedSegments;

		/// <summary>
		/// Starts as the requested thread count, but FetchContentLength can lower it to 1 before
		/// the ranges are split.
		/// </summary>
		private int segmentCount;

		private Entity downloadEntity;

		private Action<Entity, string, string> progressCallback;

		private string saveDirectory;

		private object syncRoot;

		private DateTime startTime;

		private DateTime endTime;

		private long contentLength;

		/// <summary>
		/// Value of downloadedBytes at the previous timer tick, so each tick can compute the bytes
		/// received in the last 500 ms.
		/// </summary>
		private long lastDownloadedBytes;

		private System.Timers.Timer progressTimer;

		private List<Thread> threads;

		private List<int> segmentProgress;

		/// <summary>
		/// Running total across all workers, added to under syncRoot and read by the timer; bytes
		/// written before a retry stay counted.
		/// </summary>
		private long downloadedBytes;

		private string filePath;

		/// <summary>
		/// Polled every 100 ms by the constructor; set by whichever worker brings finishedSegments
		/// up to segmentCount.
		/// </summary>
		private bool isFinished;

		private bool hasFailed;

		/// <summary>
		/// Retry limit shared by the length probe and by every segment worker.
		/// </summary>
		private int maxAttempts;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SegmentedDownloader(Entity entity, string directory, Action<Entity, string, string> callback, int threadCount = 3, Action completed = null, Action failed = null)
		{
			Bootstrapper.WarmUp();
			segmentCount = 1;
			syncRoot = new object();
			filePath = "";
			maxAttempts = 20;
			progressTimer = new System.Timers.Timer();
			threads = new List<Thread>();
			segmentProgress = new List<int>();
			downloadEntity = entity;
			progressCallback = callback;
			segmentCount = threadCount;
			saveDirectory = directory;
			filePath = Path.Combine(directory, entity.Name + entity.GetExtension());
			// Must run before the split below, because it sets contentLength and may reduce
			// segmentCount to 1; if every probe attempt fails, contentLength stays 0 and the
			// failure branch runs.
			FetchContentLength(0);
			if (contentLength <= 0L)
			{
				if (progressCallback != null)
				{
					callback(entity, m.ResourceStrings.atf(3120), m.ResourceStrings.atf(3158));
				}
				if (failed != null)
				{
					failed();
				}
				return;
			}
			if (progressCallback != null)
			{
				callback(entity, m.ResourceStrings.atf(3120), m.ResourceStrings.atf(3146));
			}
			// Example: contentLength 10,000,001 with 3 segments gives segmentSize 3,333,333,
			// ranges 0–3,333,332 and 3,333,333–6,666,665, and the last range 6,666,666–10,000,000
			// absorbs the remainder.
			long segmentSize = contentLength / segmentCount;
			for (int index = 0; index < segmentCount; index++)
			{
				long start = index * segmentSize;
				long end = (index + 1) * segmentSize - 1L;
				if (index == segmentCount - 1)
				{
					end = contentLength - 1L;
				}
				StartSegment(index, start, end, 0);
			}
			startTime = DateTime.Now;
			StartProgressTimer();
			// Blocks the calling thread until the workers report completion or final failure.
			do
			{
				Thread.Sleep(100);
			}
			while (!isFinished);
			if (hasFailed)
			{
				progressTimer.Stop();
				if (progressCallback != null)
				{
					callback(entity, m.ResourceStrings.atf(3120), m.ResourceStrings.atf(3158));
				}
				if (failed != null)
				{
					failed();
					return;
				}
			}
			else
			{
				progressTimer.Stop();
				if (progressCallback != null)
				{
					callback(entity, m.ResourceStrings.atf(3120), m.ResourceStrings.atf(5740));
					callback(entity, m.ResourceStrings.atf(3170), m.ResourceStrings.atf(3190));
				}
				endTime = DateTime.Now;
				if (completed != null)
				{
					completed();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FetchContentLength(int attempt)
		{
			HttpContext context = new HttpContext();
			try
			{
				try
				{
					if (downloadEntity.Headers != null && downloadEntity.Headers.ContainsKey(m.ResourceStrings.atf(3830)))
					{
						downloadEntity.Headers[m.ResourceStrings.atf(3830)] = string.Format(m.ResourceStrings.atf(3844), 0);
					}
					else
					{
						// Without the header key in the entity, the download falls back to a
						// single segment.
						segmentCount = 1;
					}
					HttpHelper.Execute(context, m.ResourceStrings.atf(2808), downloadEntity.URL, downloadEntity.Headers, null);
					contentLength = Convert.ToInt64(context.Response.Headers[m.ResourceStrings.atf(5752)]);
					// Files under 5,242,880 bytes (5 MiB) are not split.
					if (contentLength < 5242880L)
					{
						segmentCount = 1;
					}
					FileStream file = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.Write);
					try
					{
						// Pre-sizing the file lets each worker seek to its own offset and write
						// its range independently.
						file.SetLength(contentLength);
					}
					finally
					{
						if (file != null)
						{
							file.Dispose();
						}
					}
				}
				catch
				{
					HttpHelper.Clear(context);
					attempt++;
					// Retries recursively, so a persistent failure makes at most maxAttempts
					// requests.
					if (attempt < maxAttempts)
					{
						FetchContentLength(attempt);
					}
				}
			}
			finally
			{
				HttpHelper.Clear(context);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void StartSegment(int index, long start, long end, int attempts)
		{
			SegmentWorker worker = new SegmentWorker();
			worker.segmentIndex = index;
			worker.segmentStart = start;
			worker.segmentEnd = end;
			worker.attempts = attempts;
			worker.owner = this;
			worker.segmentBytesWritten = 0;
			Thread thread = new Thread(worker.Run);
			// Workers that fail start their retries from their own threads, so the lists are
			// changed under syncRoot.
			lock (syncRoot)
			{
				threads.Add(thread);
				segmentProgress.Add(0);
				thread.Name = m.ResourceStrings.atf(3868) + threads.Count;
			}
			// Background threads do not keep the process alive if it exits before they finish.
			thread.IsBackground = true;
			thread.Start();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int GetProgressSum()
		{
			int sum = segmentProgress.Sum();
			return sum;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void StartProgressTimer()
		{
			progressTimer.Interval = 500.0;
			progressTimer.Elapsed += OnProgressTick;
			progressTimer.AutoReset = true;
			progressTimer.Enabled = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnProgressTick(object sender, ElapsedEventArgs args)
		{
			if (contentLength <= 0L)
			{
				return;
			}
			// The timer fires every 500 ms, so doubling the delta gives bytes per second; e.g.
			// 1,048,576 bytes in one tick becomes 2.0 MiB/s after the two 1024 divisions.
			double speed = Math.Round((downloadedBytes - lastDownloadedBytes) * 2.0 / 1024.0 / 1024.0, 2);
			double percent = Math.Round(downloadedBytes * 1.0 / contentLength * 100.0, 2);
			// Clamped because the byte total can go above contentLength.
			if (percent >= 100.0)
			{
				percent = 100.0;
			}
			if (progressCallback != null)
			{
				progressCallback(downloadEntity, m.ResourceStrings.atf(3888), speed + m.ResourceStrings.atf(3902));
				progressCallback(downloadEntity, m.ResourceStrings.atf(3170), percent + m.ResourceStrings.atf(3914));
			}
			lastDownloadedBytes = downloadedBytes;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AbortThreads()
		{
			foreach (Thread item in threads)
			{
				try
				{
					// Threads that have already stopped are skipped, and any exception from Abort
					// is swallowed so the rest still get aborted.
					if (item.ThreadState != ThreadState.Stopped)
					{
						item.Abort();
					}
				}
				catch
				{
				}
			}
		}

		private sealed partial class SegmentWorker
		{
			/// <summary>
			/// Bytes this worker wrote for its own range, used to compute the resume offset if it
			/// fails.
			/// </summary>
			public long segmentBytesWritten;

			public SegmentedDownloader owner;

			public int segmentIndex;

			public long segmentStart;

			public long segmentEnd;

			public int attempts;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public SegmentWorker()
			{
				Bootstrapper.WarmUp();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void Run()
			{
				HttpContext context = new HttpContext();
				try
				{
					try
					{
						Dictionary<string, string> headers = new Dictionary<string, string>();
						if (owner.downloadEntity.Headers != null)
						{
							foreach (KeyValuePair<string, string> header in owner.downloadEntity.Headers)
							{
								headers.Add(header.Key, header.Value);
							}
						}
						if (headers.ContainsKey(m.ResourceStrings.atf(3830)))
						{
							// The header value is formatted from this worker's inclusive start and
							// end offsets, replacing any copied value.
							headers[m.ResourceStrings.atf(3830)] = string.Format(m.ResourceStrings.atf(8612), segmentStart, segmentEnd);
						}
						else
						{
							headers.Add(m.ResourceStrings.atf(3830), string.Format(m.ResourceStrings.atf(8612), segmentStart, segmentEnd));
						}
						HttpHelper.Execute(context, m.ResourceStrings.atf(2808), owner.downloadEntity.URL, headers, null);
						// FileShare.Write lets every worker keep the same file open for writing at
						// the same time.
						using (FileStream file = new FileStream(Path.Combine(owner.filePath), FileMode.OpenOrCreate, FileAccess.Write, FileShare.Write))
						{
							// Each worker writes only within its own range of the pre-sized file.
							file.Seek(segmentStart, SeekOrigin.Begin);
							using (Stream stream = context.Response.GetResponseStream())
							{
								byte[] buffer = new byte[1048576];
								int read = stream.Read(buffer, 0, buffer.Length);
								while (read > 0)
								{
									file.Write(buffer, 0, read);
									segmentBytesWritten += read;
									lock (owner.syncRoot)
									{
										owner.downloadedBytes += read;
									}
									read = stream.Read(buffer, 0, buffer.Length);
								}
							}
							lock (owner.syncRoot)
							{
								owner.finishedSegments++;
							}
							// Whichever worker finishes last sets the flag that releases the
							// constructor's wait.
							if (owner.finishedSegments == owner.segmentCount)
							{
								owner.isFinished = true;
							}
						}
					}
					catch
					{
						HttpHelper.Clear(context);
						attempts++;
						if (attempts < owner.maxAttempts)
						{
							// Resumes after the bytes already written, e.g. start 1,000 with 400
							// written restarts at 1,400 with the same end; the new worker counts
							// its own bytes from 0, and finishedSegments is not incremented for
							// the failed attempt.
							owner.StartSegment(segmentIndex, segmentBytesWritten + segmentStart, segmentEnd, attempts);
						}
						else
						{
							// Counted as finished so the constructor's wait still ends; the
							// constructor then reports failure.
							owner.hasFailed = true;
							lock (owner.syncRoot)
							{
								owner.finishedSegments++;
							}
							if (owner.finishedSegments == owner.segmentCount)
							{
								owner.isFinished = true;
							}
						}
					}
				}
				finally
				{
					HttpHelper.Clear(context);
				}
			}
		}
	}
}
