// Stand-in for the POSLink card-terminal library (a payment host, not rebuilt here): it keeps the
// requests and answers like a terminal that declines. Nothing is charged and no terminal is
// reached. Only a test's own call to ApproveNext makes the next request succeed.
using System;

namespace POSLink
{
    public class PosLink : IDisposable
    {
        private bool _approveNext;

        public CommSetting CommSetting { get; set; }

        public LogManagement LogManageMent { get; set; }

        public PaymentRequest PaymentRequest { get; set; }

        public PaymentResponse PaymentResponse { get; private set; }

        public ManageRequest ManageRequest { get; set; }

        public ManageResponse ManageResponse { get; private set; }

        /// <summary>For tests only: the next request is approved (payments for their full amount, prompts with button 1).</summary>
        public void ApproveNext()
        {
            _approveNext = true;
        }

        /// <summary>
        /// Answers from the stub's own state instead of a terminal: a payment request is handled
        /// before a manage request, the handled request is cleared, and the result code is OK even
        /// for a decline.
        /// </summary>
        public ProcessTransResult ProcessTrans()
        {
            var approve = _approveNext;
            _approveNext = false;
            var code = approve ? "000000" : "000100";
            var text = approve ? "OK" : "DECLINED";

            if (PaymentRequest != null)
            {
                var request = PaymentRequest;
                PaymentRequest = null;
                PaymentResponse = new PaymentResponse
                {
                    ResultCode = code,
                    ResultTxt = text,
                    Message = text,
                    ApprovedAmount = approve ? request.Amount : "0",
                    AuthCode = approve ? "000001" : "",
                    BogusAccountNum = approve ? "0000" : "",
                    CardType = approve ? "TEST" : "",
                    ExtData = approve ? "<HRef>1</HRef>" : "",
                };
            }
            else if (ManageRequest != null)
            {
                ManageRequest = null;
                ManageResponse = new ManageResponse { ResultCode = code, ResultTxt = text, ButtonNum = approve ? "1" : null };
            }

            return new ProcessTransResult { Code = ProcessTransResultCode.OK, Msg = text };
        }

        /// <summary>
        /// Only drops the pending requests here; there is no terminal transaction to cancel.
        /// </summary>
        public void CancelTrans()
        {
            PaymentRequest = null;
            ManageRequest = null;
        }

        public void Dispose()
        {
            CancelTrans();
        }
    }

    public class CommSetting
    {
        public string CommType { get; set; }
        public string TimeOut { get; set; }
        public string DestIP { get; set; }
        public string DestPort { get; set; }

        /// <summary>
        /// Writes nothing in this stub, unlike the POSLink library, which saves the settings to its
        /// settings file.
        /// </summary>
        public void saveFile()
        {
        }
    }

    public class LogManagement
    {
        public bool LogSwitchMode { get; set; }
        public int LogLevel { get; set; }
        public string LogFilePath { get; set; }
        public int LogDays { get; set; }

        public void saveFile()
        {
        }
    }

    public class PaymentRequest
    {
        public string Amount { get; set; }
        public int TenderType { get; set; }
        public int TransType { get; set; }
        public string ECRRefNum { get; set; }
        public string SigSavePath { get; set; }
        public string ExtData { get; set; }
    }

    public class PaymentResponse
    {
        public string ResultCode { get; set; }
        public string ResultTxt { get; set; }
        public string Message { get; set; }
        public string ApprovedAmount { get; set; }
        public string AuthCode { get; set; }
        public string BogusAccountNum { get; set; }
        public string CardType { get; set; }
        public string RemainingBalance { get; set; }
        public string SigFileName { get; set; }
        public string ExtData { get; set; }
    }

    public class ManageRequest
    {
        public int TransType { get; set; }
        public int EDCType { get; set; }
        public string VarName { get; set; }
        public string VarValue { get; set; }
        public string ImageName { get; set; }
        public string DisplayMessage { get; set; }
        public string FileType { get; set; }
        public string FilePath { get; set; }
        public string Timeout { get; set; }
        public string MagneticSwipeEntryFlag { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public string Button1 { get; set; }
        public string Button2 { get; set; }
    }

    public class ManageResponse
    {
        public string ResultCode { get; set; }
        public string ResultTxt { get; set; }
        public string VarValue { get; set; }
        public string ButtonNum { get; set; }
    }

    public class ProcessTransResult
    {
        public ProcessTransResultCode Code { get; set; }
        public string Msg { get; set; }
    }

    public enum ProcessTransResultCode
    {
        OK,
        ProcessFailure,
    }
}
