/*
 * A list of resumable files with filters that each return a new list and leave this one unchanged,
 * plus a bulk state move.
 */
using System;
using System.Collections.Generic;
using PelvaVio.Core.Log;

namespace PelvaVio.Core.Services
{
    public class ManagedResumeFileList : List<IManagedResumeFile>
    {
        private ILog Logger = LogManager.GetLogger();

        public ManagedResumeFileList()
        {
        }

        public void Merge(ManagedResumeFileList lst)
        {
            AddRange(lst);
        }

        public ManagedResumeFileList FilterToType(ResumeType type)
        {
            ManagedResumeFileList lst = new ManagedResumeFileList();
            foreach (IManagedResumeFile file in this)
                if (file.ResumeType == type)
                    lst.Add(file);
            return lst;
        }


        /// <summary>
        /// Uses exact, case-sensitive string equality on UserId.
        /// </summary>
        public ManagedResumeFileList FilterToUser(string userId)
        {
            ManagedResumeFileList lst = new ManagedResumeFileList();
            foreach (IManagedResumeFile file in this)
                if (file.UserId.Equals(userId))
                    lst.Add(file);
            return lst;
        }

        /// <summary>
        /// Returns only the files whose move succeeded. A failure is logged and that file is left
        /// out of the result, though it stays in this list. Example: with three files and the
        /// second one failing, the result holds the first and third.
        /// </summary>
        public ManagedResumeFileList MoveToState(FileStatus status)
        {
            ManagedResumeFileList lst = new ManagedResumeFileList();
            foreach (IManagedResumeFile file in this)
            {
                bool resumeIt = false;

                try
                {
                    file.MoveToState(status);
                    resumeIt = true;
                }
                catch (Exception ex)
                {
                    Logger.WarnFormat("Could not resume file {0} : {1}", file.Path, ex);
                }

                if (!resumeIt)
                    continue;

                lst.Add(file);
            }
            return lst;
        }
    }

}
