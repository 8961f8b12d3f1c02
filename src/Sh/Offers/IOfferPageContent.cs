using Sh.UnityUI.Offer;

namespace Sh.Offers
{
    /// <summary>
    /// Content of one offer page or tab, with display readiness and lifetime checks.
    /// </summary>
    public interface IOfferPageContent
    {
        /// <summary>
        /// Возвращает <code>true</code> когда содержимое готово отображаться. 
        /// Например, необходимо загрузить и обработать модели, прежде чем отображать соответствующую вкладку или страницу.
        /// </summary>
        bool CanShowInDialog();

        /// <summary>
        /// Возвращает <code>true</code> когда содержимое уже отжило вне зависимости времени,
        /// например, содержит проверку того, не активировался ли патч, или истекло ли уже время ожидания.
        /// </summary>
        bool IsDeadByCustomLogic();

        /// <summary>
        /// Возвращает <code>true</code> если истекло хронологически время отображения содержимого.
        /// </summary>
        /// <param name="additionalMaxTimeToLive">Дополнительное время, в течение которого содержимое <b>гарантированно</b> 
        /// будет активно.</param>
        bool IsDeadByTime(int additionalMaxTimeToLive);

        /// <summary>
        /// Возвращает <code>true</code>, если содержимое единоразовое, иначе <code>false</code>.
        /// </summary>
        bool IsOneShot();

        /// <summary>
        /// Time at which the content is considered dead by time.
        /// </summary>
        int GetDeadTime();

        /// <summary>
        /// Shows the content in a tab button or in the full dialog page.
        /// </summary>
        void ShowInTab(OfferPageControlTab offerPageControlTab);

        /// <summary>
        /// autoShow is set when the dialog opened on its own, not by the player.
        /// </summary>
        void ShowInDialog(OfferDescriptionPage currentPage, bool autoShow);

        /// <summary>
        /// Compares two page contents; separate from object equality.
        /// </summary>
        bool Equals(IOfferPageContent offer);

        string GetScreenIcon();

        /// <summary>
        /// Whether the page shows the player's clan emblem.
        /// </summary>
        bool NeedShowClanEmblem();
    }
}
