/*
 * Provides the attack log's two tabs and links each one to its load method on the enclosing
 * AttackLogDialog. Awake creates the tabs, tags each with its AttackLogPageType and records its
 * handler. A tab press runs the base handling first and then that handler.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace Sh.UnityUI
{
    public class AttackLogPageControl : PageControl
    {
        [SerializeField]
        private RatingPageControlTab _tabPrefab;

        private readonly Dictionary<PageControlTab, Action> _tabHandlers = new Dictionary<PageControlTab, Action>();

        private AttackLogDialog _dialog;

        public AttackLogPageType GetCurrentPageType()
        {
            // Reads the page type that Awake stored on the active tab.
            return (AttackLogPageType)activeTab.GetIdentifierData();
        }

        protected override void Awake()
        {
            base.Awake();
            // Searches this object and its parents for the dialog whose load methods the tab
            // handlers call.
            _dialog = gameObject.GetComponentInParent<AttackLogDialog>();
            PageControlTab defenseTab = AddTab<RatingPageControlTab>(1, Localization.Get("LID.AttackLog.Page.Defense"), _tabPrefab);
            defenseTab.SetIdentifierData(AttackLogPageType.Defense);
            _tabHandlers.Add(defenseTab, OnClickDefense);

            PageControlTab attackTab = AddTab<RatingPageControlTab>(0, Localization.Get("LID.AttackLog.Page.Attack"), _tabPrefab);
            attackTab.SetIdentifierData(AttackLogPageType.Attack);
            _tabHandlers.Add(attackTab, OnClickAttack);
            // The defence tab, at index 1, starts as the active tab.
            SelectTab(1);
        }

        protected override void OnTabPressed(PageControlTab tab)
        {
            base.OnTabPressed(tab);
            // Only the two tabs added in Awake are in the dictionary; any other tab makes this
            // lookup throw.
            _tabHandlers[tab]();
        }

        private void OnClickAttack()
        {
            _dialog.LoadAttackLog();
        }

        private void OnClickDefense()
        {
            _dialog.LoadDefense();
        }
    }
}
