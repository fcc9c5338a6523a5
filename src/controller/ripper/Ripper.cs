/*
 * Copies tracks off a connected device on a background worker thread, either into a chosen folder
 * or into iTunes by way of a temporary file in the user's local app-data folder. Adding a job to
 * the queue starts the worker when AutoStart is set. The worker connects to iTunes when needed,
 * polls the queue every half second, and runs each job's playlist and tracks through copy,
 * optional import and history recording. The stopReason field is shared between the caller's
 * thread and the worker: Stop sets it to Cancelled, and the loop and each processing step check it
 * before going on. Event handlers report progress, and the TrackFailed and NotConfigured handlers
 * can set fields on their event arguments to choose retry, skip or abort.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using SharePodLib;
using SharePodLib.Parsers.iTunesDB;
using SharePodLib.Export;
using SharePodLib.Export.Client;

using iPodRip.model.ripper;
using iPodRip.model.registration;
using iPodRip.controller.registration;
using iPodRip.controller.itunes;
using iPodRip.controller.logging;
using iPodRip.controller.localization;
using System.IO;

namespace iPodRip.controller.ripper
{
    /// <summary>
    /// Holds one device and one queue. An instance runs at most one worker at a time, because Start
    /// returns at once while workerThread is set.
    /// </summary>
    public class Ripper : IDisposable
    {
        /// <summary>
        /// Milliseconds Stop waits for the worker. If it has not ended by then, workerThread stays
        /// set until the worker clears it, so Start runs no second worker beside it.
        /// </summary>
        private const int THREAD_JOIN_TIMEOUT = 2000;

        /// <summary>
        /// Starting is raised on the caller's thread after the worker launches. Stopped comes from
        /// Stop, or from the worker when connecting fails. The others are raised on the worker
        /// thread.
        /// </summary>
        public event EventHandler Starting = null;
        public event EventHandler Started = null;
        public event EventHandler Stopped = null;
        public event EventHandler Expired = null;
        public event EventHandler Idle = null;
        public event EventHandler TrackStarted = null;
        public event EventHandler TrackCompleted = null;
        public event EventHandler TrackSkipped = null;
        /// <summary>
        /// The handler receives TrackFailedEventArgs preset to Skip and may change FailureResponse
        /// to Retry or Abort. With no handler attached, a copy failure aborts the job.
        /// </summary>
        public event EventHandler TrackFailed = null;
        /// <summary>
        /// The handler gets NotConfiguredEventArgs with Retry set to false. Setting Retry to true
        /// repeats the import; leaving it false stops the ripper with NotConfigured.
        /// </summary>
        public event EventHandler NotConfigured = null;

        /// <summary>
        /// Non-null while a worker runs. The worker clears it itself on exit, and Stop clears it
        /// only when the join succeeds within the timeout.
        /// </summary>
        private Thread workerThread = null;
        private iTunesApplication itunesApplication = new iTunesApplication();
        private IPod device = null;
        /// <summary>
        /// Jobs are added from outside and dequeued by the worker under lock(queue). Its
        /// TrackHistory and PlaylistHistory remember finished tracks and created playlists across
        /// jobs.
        /// </summary>
        private Queue queue = new Queue();
        private RipToEnum ripTo = RipToEnum.iTunes;
        private string ripToFolder = null;
        private bool ripToFolderDirs = true;
        /// <summary>
        /// None while running; any other value ends the worker loop and makes every processing step
        /// return. Start resets it to None.
        /// </summary>
        private StopReasonEnum stopReason = StopReasonEnum.None;
        /// <summary>
        /// Set by the worker while a job or track is in progress, so that TrackStatus, called from
        /// another thread, can report Ripping or Queued.
        /// </summary>
        private QueueJob activeJob = null;
        private QueueTrack activeTrack = null;
        /// <summary>
        /// Incremented by processJob's track loop for every track reached, whatever its outcome,
        /// and passed to the track events as a progress figure. Nothing here resets it.
        /// </summary>
        private int trackCompleteCount = 0;
        private int trackSkipCount = 0;
        private string errorMessage = null;
        private bool autoStart = true;

        /// <summary>
        /// Set by the exporter's event handlers and polled by copyTrackFromDevice while it waits
        /// for an asynchronous copy. copyTrackFromDevice resets them before each copy.
        /// </summary>
        private bool exporterFailed = false;
        private bool exporterComplete = false;
        private string exporterError = null;
        private string exportedFile = null;

        /// <summary>
        /// Because JobAdded is subscribed here, adding a job can start the worker at once when
        /// AutoStart is true.
        /// </summary>
        public Ripper(IPod device)
        {
            this.device = device;
            queue.JobAdded += new EventHandler(queue_JobAdded);
        }

        public RipToEnum RipTo
        {
            get { return ripTo; }
            set { ripTo = value; }
        }

        public string RipToFolder
        {
            get { return ripToFolder; }
            set { ripToFolder = value; }
        }

        public bool RipToFolderDirs
        {
            get { return ripToFolderDirs; }
            set { ripToFolderDirs = value; }
        }

        public Queue Queue
        {
            get { return queue; }
        }

        public bool AutoStart
        {
            get { return autoStart; }
            set { autoStart = value; }
        }


        public StopReasonEnum StopReason
        {
            get { return stopReason; }
        }

        public string ErrorMessage
        {
            get { return errorMessage; }
        }

        /// <summary>
        /// Reasons without a case here, such as None, ConnectTimeout and ConnectFailed, give an
        /// empty string.
        /// </summary>
        public string StoppingReasonText
        {
            get
            {
                switch (stopReason)
                {
                    case StopReasonEnum.Cancelled:
                        return StringResource.Translate("Cancelled");
                    case StopReasonEnum.Completed:
                        return StringResource.Translate("Completed");
                    case StopReasonEnum.Error:
                        return StringResource.Translate("Error");
                    case StopReasonEnum.Expired:
                        return StringResource.Translate("Expired");
                    case StopReasonEnum.NotConfigured:
                        return StringResource.Translate("Not Configured");
                    default:
                        return "";
                }
            }
        }


        /// <summary>
        /// Start returns immediately if a worker already exists, so repeated job additions don't
        /// create extra threads.
        /// </summary>
        private void queue_JobAdded(object sender, EventArgs e)
        {
            if (autoStart)
            {
                Start();
            }
        }

        /// <summary>
        /// Checks in priority order. The track being copied is Ripping, and a track in TrackHistory
        /// is Completed. After the trial expires, everything else is None. Otherwise a match in the
        /// active job or in the waiting queue is Queued. Tracks are matched by DBId only.
        /// </summary>
        public TrackStatusEnum TrackStatus(Track track)
        {
            // if this is the active track 
            if (null != activeTrack) { if (activeTrack.Track.DBId == track.DBId) { return TrackStatusEnum.Ripping; } }

            // if the track has already been ripped
            if (queue.TrackHistory.ContainsKey(track.DBId.ToString()))
            {
                return TrackStatusEnum.Completed;
            }
            else if (stopReason == StopReasonEnum.Expired)
            {
                return TrackStatusEnum.None;
            }

            // if the track is queueued for ripping
            if (null != activeJob)
            {
                // The active job has already been dequeued, so its tracks must be checked here
                // rather than in the loop over queue below.
                foreach (QueueTrack queueTrack in activeJob.Tracks)
                {
                    if (queueTrack.Track.DBId == track.DBId)
                    {
                        return TrackStatusEnum.Queued;
                    }
                }
            }
            // Taken to match the worker's lock around Dequeue, so the queue is not changed while
            // it is being enumerated.
            lock (queue)
            {
                foreach (QueueJob queueJob in queue)
                {
                    foreach (QueueTrack queueTrack in queueJob.Tracks)
                    {
                        if (queueTrack.Track.DBId == track.DBId)
                        {
                            return TrackStatusEnum.Queued;
                        }
                    }
                }
            }
            return TrackStatusEnum.None;
        }

        /// <summary>
        /// Resets stopReason before launching, so that an earlier Cancelled or Error does not end
        /// the new worker's loop at once. If the thread cannot be created or started, workerThread
        /// is cleared and Starting is not raised.
        /// </summary>
        public void Start()
        {
            // start processing the queue
            if (null != workerThread) { return; }
            stopReason = StopReasonEnum.None;
            try
            {
                workerThread = new Thread(new ThreadStart(workerThreadLoop));
                workerThread.Priority = ThreadPriority.AboveNormal;
                workerThread.Start();
            }
            catch (Exception) { workerThread = null; return; }
            if (null != Starting) { Starting(this, null); }
        }

        /// <summary>
        /// Signals the worker through stopReason and waits up to THREAD_JOIN_TIMEOUT milliseconds.
        /// The worker checks stopReason between jobs and before each track, so a copy already in
        /// progress runs to its end first. Stopped is raised whether or not the join succeeded.
        /// </summary>
        public void Stop()
        {
            // stop processing the queue
            if (null == workerThread) { return; } 
            stopReason = StopReasonEnum.Cancelled;
            try { if (workerThread.Join(THREAD_JOIN_TIMEOUT)) workerThread = null; }
            catch (Exception) { }
            if (null != Stopped) { Stopped(this, null); }
        }

        /// <summary>
        /// The worker's body: connect, loop over the queue until stopReason leaves None, then
        /// disconnect and clear workerThread so that Start can launch another worker.
        /// </summary>
        private void workerThreadLoop()
        {
            bool connected = true;

            if (ripTo == RipToEnum.iTunes)
            {
                connected = itunesApplication.Connect();
            }
            // A failed connection records whether it timed out, raises Stopped from the worker
            // thread, and returns without calling Disconnect.
            if (!connected)
            {
                if (itunesApplication.ConnectTimedOut)
                {
                    stopReason = StopReasonEnum.ConnectTimeout;
                }
                else
                {
                    stopReason = StopReasonEnum.ConnectFailed;
                }
                workerThread = null;
                if (null != Stopped) { Stopped(this, null); }
                return;
            }

            // If Stop ran between Start and this point, stopReason is already Cancelled and the
            // worker goes straight to disconnecting.
            if (StopReasonEnum.None == stopReason)
            {
                if (StopReasonEnum.Cancelled != stopReason)
                {
                    if (null != Started) { Started(this, null); }
                }
            

                if (null != itunesApplication || ripTo != RipToEnum.iTunes)
                {
                    while (stopReason == StopReasonEnum.None)
                    {
                        // Paces the polling. A newly added job can wait up to half a second before
                        // it is picked up, and there is the same pause between jobs.
                        Thread.Sleep(500);

                        if (0 < queue.Count)
                        {
                            // Dequeue a job
                            QueueJob queueJob = null;
                            lock (queue)
                            {
                                queueJob = queue.Dequeue();
                            }
                            // Set only after the job has left the queue; TrackStatus checks both
                            // places.
                            activeJob = queueJob;

                            // Process the job
                            processJob(queueJob);
                            activeJob = null;

                            // Check for queue idle event
                            if (0 == queue.Count)
                            {
                                // Idle is raised each time the queue drains after a job, unless
                                // the rip was cancelled.
                                if (StopReasonEnum.Cancelled != stopReason)
                                {
                                    if (null != Idle) { Idle(this, null); }
                                }
                            }
                        }
                    }

                    // Check for queue idle event
                    if (StopReasonEnum.Cancelled != stopReason)
                    {
                        // Once the loop ends, Idle fires again for Completed, Error, Expired or
                        // NotConfigured stops, but not after a cancel.
                        if (null != Idle) { Idle(this, null); }
                    }
                }
            }

            // finish
            if (ripTo == RipToEnum.iTunes)
            {
                // The connection is opened only in iTunes mode, so it is closed only in that mode
                // too.
                itunesApplication.Disconnect();
            }
            workerThread = null;
        }

        /// <summary>
        /// In iTunes mode, this reuses the playlist already created under the same name in
        /// PlaylistHistory, or creates a new one. It then copies each track and adds the imported
        /// iTunes track to the playlist. Two jobs whose playlists share a name therefore fill a
        /// single iTunes playlist. In folder mode, tracks are copied without any playlist step.
        /// </summary>
        private void processJobPlaylist(QueuePlayList queuePlayList, List<QueueTrack> queueTracks)
        {
            if (StopReasonEnum.None != stopReason) { return; }

            // Do iTunes-specific playlist initialization
            if (ripTo == RipToEnum.iTunes)
            {
                if (queue.PlaylistHistory.ContainsKey(queuePlayList.PlayList.Name))
                {
                    // The history entry replaces the job's own object, so the UserPlayList created
                    // by an earlier job is the one that receives tracks.
                    queuePlayList = queue.PlaylistHistory[queuePlayList.PlayList.Name];
                }
                else
                {
                    // create the iTunes playlist
                    queuePlayList.UserPlayList = itunesApplication.CreatePlaylist(queuePlayList.PlayList.Name);
                }
            }

            // import tracks
            foreach (QueueTrack queueTrack in queueTracks)
            {
                processJobTrack(queueTrack);

                if (ripTo == RipToEnum.iTunes)
                {
                    // assign track to playlist
                    if (null != queueTrack.Status)
                    {
                        // Only tracks whose Status holds an iTunes track are added. A track
                        // already in TrackHistory brings along its earlier Status, so it can join
                        // this playlist without being copied again.
                        iTunesTrack track = queueTrack.Status.Track;
                        if (track != null)
                            queuePlayList.UserPlayList.AddTrack(track);
                    }
                }
            }

            // add the list to the playlist history
            if (ripTo == RipToEnum.iTunes)
            {
                // Recorded only after all the tracks, so later jobs with the same playlist name
                // reuse it. An existing entry is kept.
                if (false == queue.PlaylistHistory.ContainsKey(queuePlayList.PlayList.Name))
                {
                    queue.PlaylistHistory.Add(queuePlayList.PlayList.Name, queuePlayList);
                }
            }
        }

        /// <summary>
        /// Once the saved TrackCount of an unregistered user reaches 100, sets Expired and raises
        /// the Expired event, giving a handler the chance to register. If the user is still
        /// unregistered afterwards, the whole queue is cleared and true is returned. If the handler
        /// did register, stopReason goes back to None and the rip continues. For example, with 99
        /// tracks ripped the next track passes, and the one after it triggers the check.
        /// </summary>
        private bool isTrialExpired()
        {
            // expire non-registered users exporting over 100 tracks
            if (false == Registrar.IsRegistered)
            {
                if (Registration.TrackCount >= 100)
                {
                    stopReason = StopReasonEnum.Expired;
                    if (null != Expired) { Expired(this, null); }

                    // if user didn't purchase
                    if (false == Registrar.IsRegistered)
                    {
                        queue.Clear();
                        return true;
                    }

                    else { stopReason = StopReasonEnum.None; }
                }
            }
            return false;
        }

        /// <summary>
        /// Removes, rather than replaces, each character that is invalid in a file name. For
        /// example, "AC/DC" becomes "ACDC".
        /// </summary>
        private string cleanStringForFilename(string filename)
        {
            string invalidChars = new string(Path.GetInvalidFileNameChars());
            foreach (char c in invalidChars)
            {
                if (filename.Contains(c.ToString()))
                    filename = filename.Replace(c.ToString(), "");
            }
            return filename;
        }

        /// <summary>
        /// Appends -2, -3 and so on before the extension until a free name turns up. For example,
        /// if song.mp3 and song-2.mp3 both exist, the result is song-3.mp3. If 2 through 9999 are
        /// all taken, the -10000 name is returned without being checked.
        /// </summary>
        private string ensureUniqueFilename(string filename)
        {
            // return an unmodified filename if it does not already exists
            if (!File.Exists(filename)) return filename;

            // return a modified filename if the filename already exists
            string directoryName = Path.GetDirectoryName(filename);
            string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(filename);
            string extension = Path.GetExtension(filename);

            // search for unique filename 
            int i = 2;
            for (; i < 10000; i++)
            {
                if (!File.Exists(directoryName + Path.DirectorySeparatorChar + fileNameWithoutExtension + "-" + i.ToString() + extension))
                {
                    return directoryName + Path.DirectorySeparatorChar + fileNameWithoutExtension + "-" + i.ToString() + extension;
                }
            }
            return directoryName + Path.DirectorySeparatorChar + fileNameWithoutExtension + "-" + i.ToString() + extension;
        }

        /// <summary>
        /// Copies one track off the device and returns the local path of the copy, or null when a
        /// TrackFailed handler chose Skip. There are two routes. When the source path starts with a
        /// drive letter and a colon, the device file system copies straight to the target name.
        /// Otherwise the exporter copies asynchronously into fileDir under a title-based name that
        /// exportedFilename reproduces. Without a handler, or on Abort, the exception reaches
        /// processJob, which ends the rip with Error.
        /// </summary>
        private string copyTrackFromDevice(QueueTrack queueTrack)
        {
            IPodFileExporter exporter = new IPodFileExporter(device);
            List<Track> tracksToExport = new List<Track>();
            tracksToExport.Add(queueTrack.Track);
            exporter.SetTracksToCopy(tracksToExport);
            // A new exporter and new handler subscriptions are created on each call; the shared
            // flags below carry its results back.
            exporter.ProgressErrorEvent += new SharePodLib.Export.IPodFileExporter.ProgressErrorEventHandler(this.Exporter_ProgressErrorEvent);
            exporter.Completed += new SharePodLib.Export.IPodFileExporter.CompletedEventHandler(this.Exporter_Completed);
            exporter.ProgressEvent += new SharePodLib.Export.IPodFileExporter.ProgressEventHandler(this.Exporter_Progress);
            exporterComplete = false;
            exporterError = "";
            exporterFailed = false;

            // Retry loop
            bool retry = false;
            // The first three characters of the device's iTunes folder path are prefixed to the
            // track's FilePath. When they are a drive root such as E:\, the result is a full path,
            // which the colon test further down detects.
            string sourceFilename = device.FileSystem.ITunesFolderPath.Substring(0,3) + queueTrack.Track.FilePath;
            Console.WriteLine("Source :" + sourceFilename);
            String trackTitle = cleanStringForFilename(queueTrack.Track.Title);
            String trackName = trackTitle + Path.GetExtension(queueTrack.Track.FilePath);
            // Artist and title are cut to at most 75 characters for folder and file names. For
            // example, a 90-character title keeps its first 75 characters. The title length is
            // measured after cleaning.
            int artistlength = queueTrack.Track.Artist.Length;
            int trackTitleLength = trackTitle.Length;
            if (artistlength > 75) artistlength = 75;
            if (trackTitleLength > 75) trackTitleLength = 75;
            // Default target in iTunes mode: the cleaned, shortened title in the local app-data
            // folder, which cleanupTempFolder empties before each job.
            String filename = System.Windows.Forms.Application.LocalUserAppDataPath + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(trackName).Substring(0, trackTitleLength)  + Path.GetExtension(trackName);
            String fileDir = System.Windows.Forms.Application.LocalUserAppDataPath + Path.DirectorySeparatorChar;
           
            if (ripTo == RipToEnum.Folder)
            {
                // In folder mode, the plain target uses the cleaned title without the 75-character
                // cut. With RipToFolderDirs and a non-empty artist, the file goes into an artist
                // subfolder instead, and the title is cut.
                filename = ripToFolder + Path.DirectorySeparatorChar + trackName;
                fileDir = ripToFolder + Path.DirectorySeparatorChar;
                if ( ripToFolderDirs )
                {
                    if ( queueTrack.Track.Artist != "" )
                    {
                        filename = ripToFolder + Path.DirectorySeparatorChar + cleanStringForFilename(queueTrack.Track.Artist.Substring(0, artistlength)) + Path.DirectorySeparatorChar + cleanStringForFilename(Path.GetFileNameWithoutExtension(trackName).Substring(0, trackTitleLength)) + Path.GetExtension(trackName);
                        fileDir = ripToFolder + Path.DirectorySeparatorChar + cleanStringForFilename(queueTrack.Track.Artist.Substring(0, artistlength)) + Path.DirectorySeparatorChar;
                    }
                }
            }
            Console.WriteLine("Destination: " + filename);
            do
            {
                try
                {
                    // Create folder if needed
                    if (!Directory.Exists(Path.GetDirectoryName(filename)))
                        Directory.CreateDirectory(Path.GetDirectoryName(filename));

                    // A colon at index 1 marks a drive path, which is copied directly to filename.
                    // Other paths go through the exporter.
                    if (sourceFilename.Substring(1, 1).Equals(":"))
                    {
                        device.FileSystem.CopyFileFromDevice(sourceFilename, filename);

                    }
                    else
                    {
                        exporterComplete = false; exporterFailed = false;
                        // PerformCopy writes into fileDir using a [Title] name pattern, not to
                        // filename. The loop below waits until Exporter_Completed sets
                        // exporterComplete, and throws as soon as Exporter_ProgressErrorEvent
                        // reports an error.
                        exporter.PerformCopy(fileDir, "[Title]", null, IPodFileExporter.FilenameCollisionBehavior.ADD_TRACK_NUMBER_PREFIX);

                        // hack for SharePodLib's asynchronous copy
                        while (!exporterComplete)
                        {
                            if (exporterFailed) { throw new Exception(exporterError); }
                        }
                        if (exporterFailed) { throw new Exception(exporterError); }
                    }

                    // Only exporter copies in folder mode are renamed from their tags; direct
                    // copies keep the name built above.
                    if (ripTo == RipToEnum.Folder && !sourceFilename.Substring(1, 1).Equals(":"))
                        renameFile(exportedFilename(queueTrack, fileDir));

                    // No exception, stop trying last operation.
                    retry = false;
                }
                catch (Exception e)
                {
                    // Show error message and ask what to do
                    if (null != TrackFailed)
                    {
                        // Skip is the default response, so a handler that changes nothing skips
                        // the track.
                        TrackFailedEventArgs failedEventArgs = new TrackFailedEventArgs(e.Message);
                        failedEventArgs.FailureResponse = FailureResponseEnum.Skip;
                        TrackFailed(this, failedEventArgs);
                        if (failedEventArgs.FailureResponse == FailureResponseEnum.Abort)
                        {
                            // abort entire job
                            throw e;
                        }
                        else if (failedEventArgs.FailureResponse == FailureResponseEnum.Retry)
                        {
                            // Retrying repeats the folder check and the whole copy with the same
                            // target.
                            retry = true;
                        }
                        else if (failedEventArgs.FailureResponse == FailureResponseEnum.Skip)
                        {
                            retry = false;
                            // A null filename tells processJobTrack that the track was skipped.
                            filename = null;
                        }

                    }
                    else
                    {
                        // With no TrackFailed handler, the failure ends the job through
                        // processJob's catch.
                        throw e;
                    }
                }
            } while (retry);
            // For exporter copies, the path returned is the exporter's expected name in fileDir,
            // not filename. Direct copies return filename.
            if (null != filename && !sourceFilename.Substring(1, 1).Equals(":"))
            {
                return exportedFilename(queueTrack, fileDir);
            }
            else
                return filename;
        }

        /// <summary>
        /// The name the exporter gives its copy in fileDir: the title with invalid characters
        /// turned into '_'. For example, "A/B" gives "A_B.mp3". An empty title is changed to
        /// "Unknown" on the track itself.
        /// </summary>
        private string exportedFilename(QueueTrack queueTrack, String fileDir)
        {
            String musicext = Path.GetExtension(queueTrack.Track.FilePath);

            // The title is written back to the track itself, so later calls for this track also
            // see "Unknown".
            if (queueTrack.Track.Title.Equals(""))
                queueTrack.Track.Title = "Unknown";

            String musicfilename = queueTrack.Track.Title;
            foreach (char invalidFileNameChar in Path.GetInvalidFileNameChars())
            {
                musicfilename = musicfilename.Replace(invalidFileNameChar, '_');
            }
            return fileDir + musicfilename + musicext;
        }

        /// <summary>
        /// In folder mode, returns true at once. Otherwise it adds the file to iTunes, copies the
        /// rating and play count onto the new iTunes track, and returns false when no track
        /// resulted. When the new track's location equals filename, ignoring case, the import
        /// counts as not configured. In that case the NotConfigured handler may ask for a retry;
        /// otherwise stopReason becomes NotConfigured and false is returned.
        /// </summary>
        private bool importTrackIntoItunes(QueueTrack queueTrack, String filename)
        {
            if (ripTo != RipToEnum.iTunes) { return true; }
            // A null filename is treated as success, with nothing imported.
            if (null != filename)
            {
                bool retry = false;
                do
                {
                    // Set status to false in advance of copy function.
                    retry = false;

                    // import track into iTunes
                    queueTrack.Status = itunesApplication.AddFile(filename, true);
                    try
                    {
                        // The star rating is scaled by 20, so 3 stars gives 60. Failures while
                        // setting these values are only logged and do not stop the import.
                        queueTrack.Status.Track.Rating = queueTrack.Track.Rating.StarRating * 20;
                        queueTrack.Status.Track.PlayedCount = queueTrack.Track.PlayCount;
                        itunesApplication.AddTrack(queueTrack.Status.Track.Track);
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(ex);
                    }
                    iTunesTrack track = queueTrack.Status.Track;
                    if (track == null)
                        return false;

                    // acount for odd windows behavior and severe racing conditions
                    string trackLocation = track.Location.ToLower();
                    if (filename.ToLower() == trackLocation)
                    {
                        // ask user to retry write
                        if (StopReasonEnum.Cancelled != stopReason)
                        {
                            if (null != NotConfigured)
                            {
                                NotConfiguredEventArgs args = new NotConfiguredEventArgs();
                                args.Retry = false;
                                NotConfigured(this, args);

                                if (args.Retry)
                                {
                                    retry = true;
                                }
                                else
                                {
                                    stopReason = StopReasonEnum.NotConfigured;
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            // Without a prompt after a cancel, the stop reason changes from
                            // Cancelled to NotConfigured.
                            stopReason = StopReasonEnum.NotConfigured;
                            return false;
                        }
                    }
                } while (retry);
            }
            return true;
        }

        /// <summary>
        /// A track already in TrackHistory only takes over its earlier Status and raises
        /// TrackSkipped. Any other track goes through the trial check, the copy, and the import
        /// when in iTunes mode. On success it is recorded in TrackHistory, the saved track count is
        /// increased, and TrackCompleted is raised.
        /// </summary>
        private void processJobTrack(QueueTrack queueTrack)
        {
            if (StopReasonEnum.None != stopReason) { return; }

            // if the track has already been ripped
            if (queue.TrackHistory.ContainsKey(queueTrack.Track.DBId.ToString()))
            {
                queueTrack.Status = queue.TrackHistory[queueTrack.Track.DBId.ToString()].Status;
                if (StopReasonEnum.Cancelled != stopReason)
                {
                    if (null != TrackSkipped) { TrackSkipped(this, new QueueTrackEventArgs(queueTrack, queue.TrackCount, trackCompleteCount)); }
                }
            }

            // initialize track
            else
            {
                // check if the trial period as expired
                if (isTrialExpired())
                {
                    // After expiry the queue has been cleared and stopReason is Expired, so the
                    // remaining tracks of this job return at the top of this method.
                    return;
                }

                // else continue
                activeTrack = queueTrack;

                // notify that a track is starting
                if (StopReasonEnum.Cancelled != stopReason)
                {
                    if (null != TrackStarted) { TrackStarted(this, new QueueTrackEventArgs(queueTrack, queue.TrackCount, trackCompleteCount)); }
                }

                // copy file from device
                string localFilename = copyTrackFromDevice(activeTrack);

                // check if user cancelled import configuration
                if (null == localFilename)
                {
                    // The skip is counted even after a cancel; only the event is suppressed.
                    if (null != TrackSkipped) { if (StopReasonEnum.Cancelled != stopReason) TrackSkipped(this, new QueueTrackEventArgs(queueTrack, queue.TrackCount, trackCompleteCount)); }
                    trackSkipCount++;
                }

                if (ripTo == RipToEnum.iTunes)
                {
                    // In iTunes mode, the file to import is taken from the app-data folder listing
                    // rather than from localFilename: the first entry, or the second entry if the
                    // first is a .log file. If there is no second entry, both values become null
                    // and the track is treated as not ripped.
                    String tempfile = System.IO.Directory.GetFiles(System.Windows.Forms.Application.LocalUserAppDataPath)[0];
                    if (System.IO.Path.GetExtension(tempfile) == ".log")
                    {
                        try
                        {
                            tempfile = System.IO.Directory.GetFiles(System.Windows.Forms.Application.LocalUserAppDataPath)[1];
                        }
                        catch (IndexOutOfRangeException)
                        {
                            tempfile = null;
                            localFilename = null;
                        }
                    }
                    if (tempfile != null)
                    {
                        bool imported = importTrackIntoItunes(activeTrack, tempfile);
                        // The temporary file is deleted after import only when localFilename still
                        // exists on disk; errors during deletion are ignored.
                        if (File.Exists(localFilename))
                        {
                            try
                            {
                                File.Delete(tempfile);
                            }
                            catch (Exception) { }
                        }
                        // A track iTunes did not take stays out of the history and the trial count.
                        if (!imported) localFilename = null;
                    }
                }
                activeTrack = null;

                // add tracks to the track history
                if (null != localFilename)
                {
                    // The saved count raised here is what isTrialExpired compares with 100, so
                    // only tracks that reach this point count toward the trial.
                    queue.TrackHistory.Add(queueTrack.Track.DBId.ToString(), queueTrack);
                    Registration.TrackCount++;
                    Registrar.SaveRegistration();
                    if (StopReasonEnum.Cancelled != stopReason)
                    {
                        if (null != TrackCompleted) { TrackCompleted(this, new QueueTrackEventArgs(queueTrack, queue.TrackCount, trackCompleteCount)); }
                    }
                }
            }
        }

        /// <summary>
        /// Empties the temp folder and, if the job has a playlist, runs the playlist over the job's
        /// tracks. It then loops over the same tracks, where the ones the playlist pass recorded
        /// are found in TrackHistory and reported as skipped. Any exception, including an Abort
        /// from TrackFailed, is logged and ends the rip with stopReason Error, with its message
        /// kept in ErrorMessage.
        /// </summary>
        private void processJob(QueueJob queueJob)
        {
            // don't retain previous job's temporary files
            cleanupTempFolder();

            // process the job, its playlist and tracks
            try
            {
                // process the playlist
                if (null != queueJob.Playlist)
                {
                    if (StopReasonEnum.None == stopReason) { processJobPlaylist(queueJob.Playlist, queueJob.Tracks); }
                }

                // process the tracks
                if (null != queueJob.Tracks)
                {
                    foreach (QueueTrack queueTrack in queueJob.Tracks)
                    {
                        if (StopReasonEnum.None == stopReason)
                        {                            
                            processJobTrack(queueTrack);
                            // Counts every track reached while running, including skipped and
                            // failed ones.
                            trackCompleteCount++;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Log("processJob failed.", e);
                errorMessage = e.Message;
                stopReason = StopReasonEnum.Error;
            }
        }

        /// <summary>
        /// Deletes each file in the local app-data folder except the log, matched
        /// case-insensitively, and creates the folder if it is missing. Subfolders are left
        /// untouched, and errors are only logged.
        /// </summary>
        private void cleanupTempFolder()
        {
            try
            {
                if (false == Directory.Exists(Application.LocalUserAppDataPath)) { Directory.CreateDirectory(Application.LocalUserAppDataPath); }
                string[] filenames = Directory.GetFiles(Application.LocalUserAppDataPath);
                foreach (string filename in filenames) 
                { 
                    if (Path.GetFileName(filename).ToLower() != Logger.LOG_FILENAME.ToLower())
                    {
                        File.Delete(filename); 
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Log("cleanupTempFolder failed.", e);
            }
        }

        #region IDisposable Members

        /// <summary>
        /// An explicit implementation, so it runs only through a reference typed as IDisposable or
        /// a using block. It stops the worker first, then disconnects iTunes.
        /// </summary>
        void IDisposable.Dispose()
        {
            // stop running the worker thread
            Stop();

            // close iTunes
            itunesApplication.Disconnect();
        }

        #endregion

        /// <summary>
        /// Rename an MP3 to its Artist, Track title if tags exist. Use a Artist/Album subdirectory if
        /// folder option is selected.
        /// </summary>
        /// <param name="filename"></param>
        private void renameFile(string filename)
        {
            FileInfo info = new FileInfo(filename);
            // Only .mp3 files, compared case-insensitively, are renamed; others keep the
            // exporter's name.
            if (info.Extension.ToLower() != ".mp3") 
                return;
            
            // Open the file
            Id3Lib.ID3v1 id3v1 = null;
            using (FileStream stream =
                info.Open(FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // Files larger than UInt32.MaxValue bytes are left as they are.
                if (stream.Length > UInt32.MaxValue)
                    return;

                // Attempt to save ID3 tags
                try
                {
                    id3v1 = new Id3Lib.ID3v1();
                    // A file whose ID3v1 tag can't be read keeps its name.
                    id3v1.Deserialize(stream);
                }
                catch (Exception) { id3v1 = null; }

            }  // using FileStream

            // Copy tags
            try
            {
                if ((null != id3v1) && (null != id3v1.Artist) && (null != id3v1.Song))
                {
                    // For example, artist "A" and song "B/C" give "A - B C.mp3" in the same
                    // folder, with invalid characters turned into spaces.
                    string newFilename = cleanFilename(string.Format("{0} - {1}.mp3", id3v1.Artist, id3v1.Song));
                    string destinationFilename = Path.GetDirectoryName(filename) + 
                        Path.DirectorySeparatorChar + newFilename.Trim();

                    // With RipToFolderDirs and an album tag, the file moves instead into an
                    // Artist\Album folder under ripToFolder, which is created if missing.
                    if (ripToFolderDirs && id3v1.Album != null)
                    {
                        string albumDir = ripToFolder +
                            Path.DirectorySeparatorChar + cleanPathname(id3v1.Artist) +
                            Path.DirectorySeparatorChar + cleanPathname(id3v1.Album) +
                            Path.DirectorySeparatorChar;
                        if (!Directory.Exists(albumDir))
                            Directory.CreateDirectory(albumDir);

                        destinationFilename = albumDir + newFilename;
                    }
                    
                    // An existing file at the destination is replaced.
                    if (File.Exists(destinationFilename))
                        File.Delete(destinationFilename);
                    
                    // Any failure here is ignored, and the file stays at its exported name.
                    File.Move(filename, destinationFilename);
                }
            }
            catch (Exception) { }
        }
            
        /// <summary>
        /// Replaces each invalid file-name character with a space and trims the result. For
        /// example, " A/B " gives "A B".
        /// </summary>
        private string cleanFilename(string filename)
        {
            char[] invalidChars = Path.GetInvalidFileNameChars();
            for (int i = 0; i < invalidChars.Length; ++i)
            {
                char c = invalidChars[i];
                filename = filename.Replace(c, ' ');
            }
            return filename.Trim();
        }


        /// <summary>
        /// Replaces invalid path characters, then invalid file-name characters through
        /// cleanFilename, so separators such as '\' also become spaces and the result is a single
        /// folder name.
        /// </summary>
        private string cleanPathname(string pathname)
        {
            char[] invalidChars = Path.GetInvalidPathChars();
            for (int i = 0; i < invalidChars.Length; ++i)
            {
                char c = invalidChars[i];
                pathname = pathname.Replace(c, ' ');
            }
            return cleanFilename(pathname.Trim());
        }
            

         /// <summary>
         /// Called by the exporter. Setting exporterFailed makes the wait loop in
         /// copyTrackFromDevice throw with this message.
         /// </summary>
         private void Exporter_ProgressErrorEvent(Track track, string errorMessage)
        {
        	exporterFailed = true;
        	exporterError = errorMessage;
        }
        
        /// <summary>
        /// Ends the wait loop in copyTrackFromDevice.
        /// </summary>
        private void Exporter_Completed(string message)
        {
        	exporterComplete = true;
        }
    	
    	/// <summary>
    	/// Progress reports are ignored.
    	/// </summary>
    	private void Exporter_Progress(Track track)
        {
    	
    	}
    }
}
