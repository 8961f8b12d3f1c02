/*
 * Exposes captcha settings: the attempt count, the solve cooldown and the LID string of a question
 * chosen by id. Each getter reads the message anew through the wrapper, so SetDataReader must
 * supply a reader first.
 */
using System.Linq;
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh
{
    public class DataHelperCaptcha : IDataHelperElement
    {
        private readonly IMessageWrapper<CaptchaSettings> _captchaSettings;
        
        public DataHelperCaptcha()
        {
            _captchaSettings = MessagesReaderFactory.CreateForMessage(CaptchaSettings.DefaultInstance,
                (uint) Config.CONFIG_CAPTCHA);
        }

        public void SetDataReader(LazyCodedInputStreamReader reader)
        {
            _captchaSettings.SetDataReader(reader);
        }

        public void Clear()
        {
            _captchaSettings.Clear();
        }

        public int AttemptsCount
        {
            get { return _captchaSettings.GetMessage().Attempts; }
        }

        public int SolveCaptchaCooldown
        {
            get { return _captchaSettings.GetMessage().SolveCaptchaCooldown; }
        }

        public string GetLID(int id)
        {
            // Takes the first question whose Id matches.
            var question = _captchaSettings.GetMessage().QuestionsList.FirstOrDefault(q => q.Id == id);
            if (question == null)
            {
                Logger.Error("DataHelperCaptcha.GetLID no lid for id:" + id);
                // An unknown id is logged and falls back to the first question in the list.
                question = _captchaSettings.GetMessage().QuestionsList.Count > 0
                    ? _captchaSettings.GetMessage().QuestionsList[0]
                    : null;
            }

            // With no questions at all the result is an empty string rather than null.
            return question == null ? string.Empty : question.LID;
        }
    }
}
