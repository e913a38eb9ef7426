/*
 * Wraps a JOBUTILITYLib JobsClass for one scanner: the constructor loads that scanner's job table
 * from the current-user hive, and RegisterJob fills the first blank slot and saves it. read() in
 * the constructor has to run before IsJobQueueFull or RegisterJob call get_BlankJob, and each
 * RegisterJob ends with write(). The job settings come from a new SVCOT_JobData. The private
 * helpers turn its booleans, compression levels and page options into the integers stored in the
 * job.
 */
using System;
using JOBUTILITYLib;

namespace PelvaVio.Client.CanonJobAutomation.UI.CanonIntegration
{
    /// <summary>
    /// Job Definition for BelnoRen Job
    /// </summary>
    internal class SVCOT_JobRegistration
    {
        private JobsClass m_Jobs;

        public int MaxJobCount { get; set; }

        public SVCOT_JobRegistration(string scannerName)
        {
            // MaxJobCount is assigned before NumOfJob so the table size and the fullness check
            // share the value 10; changing the property later does not resize m_Jobs.
            MaxJobCount = 10;
            m_Jobs = new JobsClass();
            m_Jobs.NumOfJob = MaxJobCount;
            m_Jobs.reg_parent_key = HKEYID.HKEYID_CURRENT_USER;
            m_Jobs.scanner_name = scannerName;
            m_Jobs.read();
        }

        public bool IsJobQueueFull
        {
            get
            {
                // With MaxJobCount 10, the queue counts as full when the first blank index exceeds
                // 7. For example, a blank index of 7 is not full and 8 is.
                return (m_Jobs.get_BlankJob(1) > MaxJobCount - 3);
            }
        }

        public void RegisterJob(string title, string appPath)
        {
            SVCOT_JobData job = new SVCOT_JobData();
            // Uses the same get_BlankJob(1) lookup as IsJobQueueFull, so the slot written is the
            // one the fullness check judged.
            int insertIndex = m_Jobs.get_BlankJob(1);
            Job m_job = m_Jobs.get_Job(insertIndex);

            m_job.set_data("function id", 3);
            m_job.set_data("function id name", "ScanToApp");
            byte[] dri = new byte[1];
            // The driver entry is set to a one-byte array holding zero.
            m_job.set_data("driver", dri);
            
            m_job.set_data("app path", appPath);
            m_job.set_data("app_cmd", "%file");
            m_job.set_data("title", title);
            
            m_job.set_data("driv_mode", job.Color_Mode);
            m_job.set_data("driv_page", job.Page_Size);
            m_job.set_data("driv_dpi", job.DPI);
            m_job.set_data("driv_side", job.Scanning_Side);
            m_job.set_data("driv_deskew", ChangeToint(job.Deskew));
            m_job.set_data("driv_Textornt", ChangeToint(job.Text_Orientation));
            m_job.set_data("Continue", ChangeToint(job.Continue_Scanning));
            m_job.set_data("driv_fullauto", ChangeToint(job.Fullauto_Scanning));

            m_job.set_data("filename", job.SC_FileName);
            m_job.set_data("SC_AddDay", ChangeToint(job.SC_AddDay));
            m_job.set_data("SC_AddDayRule", job.SC_AddDayRule);
            m_job.set_data("SC_AddCount", ChangeToint(job.SC_AddCounter));
            m_job.set_data("SC_AddCountNumber", (int)job.SC_AddCounterNumber);
            m_job.set_data("SC_AddStartNumber", (int)job.SC_AddStartNumber);

            m_job.set_data("mypicture", job.Save_Folder);
            m_job.set_data("save_path", job.Save_Path);
            m_job.set_data("filetype", job.Filetype);

            // The PDF and TIFF page settings are each sent as a pair: a multipage flag and a page
            // count, both derived from the same two inputs.
            m_job.set_data("pdf_MultiPage", ChangeToMultiPage(job.PDF_Multipages, job.PDF_PageNumber));
            m_job.set_data("pdf_PageCount", ChangeToPageCount(job.PDF_Multipages, job.PDF_PageNumber));
            m_job.set_data("pdf_CompRate", (int)job.PDF_Comp_Mode);
            m_job.set_data("jpeg_Comp", ChangeToCmprate((int)job.PDF_Comp_Rate));
  
            m_job.set_data("tiff_MultiPage", ChangeToMultiPage(job.TIFF_Multipages, job.TIFF_PageNumber));
            m_job.set_data("tiff_PageCount", ChangeToPageCount(job.TIFF_Multipages, job.TIFF_PageNumber));
            m_job.set_data("jpegFile_Comp", ChangeToCmprate((int)job.JPEG_Comp_Rate));
            m_job.set_data("tiff_JpegComp", ChangeToCmprate((int)job.TIFF_Comp_Rate));
            m_job.set_data("tiff_Comp", ChangeToint(job.Tiff_Comp));

            m_job.set_data("pdf_AddOCR", ChangeToint(job.PDF_Add_OCR));
            m_job.set_data("pptx_AddOCR", ChangeToint(job.PPTX_Add_OCR));
            m_job.set_data("pdf_OCRLangID", (int)job.PDF_OCR_Lang);
            m_job.set_data("pptx_OCRLangID", (int)job.PPTX_OCR_Lang);
            m_job.set_data("pdf_PDF_A", ChangeToint(job.PDF_PDFA));

            m_job.set_data("plugin_clsid", string.Empty);
            m_job.set_data("plugin_jobid", string.Empty);

            m_job.set_data("save", ChangeToint(job.KeepScannedImage));
            // Nothing set above is saved until write() runs; an exception from any set_data call
            // leaves the job unwritten.
            m_job.write();
        }

        private int ChangeToint(Boolean bVal)
        {
            return (bVal ? 1 : 0);
        }
        /// <summary>
        /// Maps levels 1 to 5 to 100, 85, 75, 50 and 0; any other value, such as 0 or 6, gets 75,
        /// the same as level 3.
        /// </summary>
        private int ChangeToCmprate(int CmpRate)
        {
            int nRate;
            switch (CmpRate)
            {
                case 1:
                    nRate = 100;
                    break;//Low Comp
                case 2:
                    nRate = 85;
                    break;
                case 3:
                    nRate = 75;
                    break;//standard
                case 4:
                    nRate = 50;
                    break;
                case 5:
                    nRate = 0;
                    break;//Hugh Comp
                default:
                    nRate = 75;
                    break;
            }

            return nRate;
        }
        /// <summary>
        /// Returns 0 only for single-page output with a page count of 1; every other combination
        /// returns 1, including (false, 3).
        /// </summary>
        private int ChangeToMultiPage(Boolean MultiPage, uint PageCount)
        {
            if (MultiPage == false && PageCount == 1)
            {
                return 0;
            }
            else if (MultiPage == true && PageCount == 1)
            {
                return 1;
            }
            else if (MultiPage == true && PageCount > 1)
            {
                return 1;
            }

            return 1;
        }
        /// <summary>
        /// (false, 1) gives 1, (true, 1) gives 0 and (true, n &gt; 1) gives n; anything else, such
        /// as (false, 3) or (true, 0), gives 0.
        /// </summary>
        private int ChangeToPageCount(Boolean MultiPage, uint PageCount)
        {
            if (MultiPage == false && PageCount == 1)
            {
                return (int)PageCount;
            }
            else if (MultiPage == true && PageCount == 1)
            {
                return 0;
            }
            else if (MultiPage == true && PageCount > 1)
            {
                return (int)PageCount;
            }

            return 0;
        }
    }
}
