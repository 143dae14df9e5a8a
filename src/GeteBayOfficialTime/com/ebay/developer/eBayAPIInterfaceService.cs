namespace GeteBayOfficialTime.com.ebay.developer {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="eBayAPISoapBinding", Namespace="urn:ebay:apis:eBLBaseComponents")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AbstractResponseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AbstractRequestType))]
    public partial class eBayAPIInterfaceService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private CustomSecurityHeaderType requesterCredentialsField;
        
        private System.Threading.SendOrPostCallback AddDisputeOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddDisputeResponseOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddItemOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddLiveAuctionItemOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddMemberMessageAAQToPartnerOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddMemberMessageRTQOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddMemberMessagesAAQToBidderOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddOrderOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddSecondChanceItemOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddToItemDescriptionOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddToWatchListOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddTransactionConfirmationItemOperationCompleted;
        
        private System.Threading.SendOrPostCallback ApproveLiveAuctionBiddersOperationCompleted;
        
        private System.Threading.SendOrPostCallback CompleteSaleOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteMyMessagesOperationCompleted;
        
        private System.Threading.SendOrPostCallback EndItemOperationCompleted;
        
        private System.Threading.SendOrPostCallback FetchTokenOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAccountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAdFormatLeadsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllBiddersOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetApiAccessRulesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAttributesCSOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAttributesXSLOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBestOffersOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBidderListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCartOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCategoriesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCategory2CSOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCategoryFeaturesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCategoryListingsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCategoryMappingsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCategorySpecificsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetChallengeTokenOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCharitiesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetContextualKeywordsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCrossPromotionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDescriptionTemplatesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDisputeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetExpressWishListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFeedbackOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetHighBiddersOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetItemOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetItemRecommendationsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetItemShippingOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetItemTransactionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetItemsAwaitingFeedbackOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLiveAuctionBiddersOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLiveAuctionCatalogDetailsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMemberMessagesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMessagePreferencesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMyMessagesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMyeBayBuyingOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMyeBayRemindersOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMyeBaySellingOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetNotificationPreferencesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetNotificationsUsageOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetOrderTransactionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetOrdersOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPictureManagerDetailsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPictureManagerOptionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPopularKeywordsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductFamilyMembersOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductFinderOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductFinderXSLOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductSearchPageOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductSearchResultsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductSellingPagesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPromotionRulesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPromotionalSaleDetailsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetReturnURLOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetRuNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSearchResultsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSearchResultsExpressOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSellerEventsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSellerListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSellerPaymentsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSellerTransactionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetShippingDiscountProfilesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetStoreOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetStoreCategoryUpdateStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetStoreCustomPageOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetStoreOptionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetStorePreferencesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSuggestedCategoriesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTaxTableOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUserContactDetailsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUserDisputesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUserPreferencesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVeROReasonCodeDetailsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVeROReportStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetWantItNowPostOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetWantItNowSearchResultsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GeteBayDetailsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GeteBayOfficialTimeOperationCompleted;
        
        private System.Threading.SendOrPostCallback IssueRefundOperationCompleted;
        
        private System.Threading.SendOrPostCallback LeaveFeedbackOperationCompleted;
        
        private System.Threading.SendOrPostCallback PlaceOfferOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelistItemOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveFromWatchListOperationCompleted;
        
        private System.Threading.SendOrPostCallback RespondToBestOfferOperationCompleted;
        
        private System.Threading.SendOrPostCallback RespondToFeedbackOperationCompleted;
        
        private System.Threading.SendOrPostCallback RespondToWantItNowPostOperationCompleted;
        
        private System.Threading.SendOrPostCallback ReviseCheckoutStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback ReviseItemOperationCompleted;
        
        private System.Threading.SendOrPostCallback ReviseLiveAuctionItemOperationCompleted;
        
        private System.Threading.SendOrPostCallback ReviseMyMessagesOperationCompleted;
        
        private System.Threading.SendOrPostCallback ReviseMyMessagesFoldersOperationCompleted;
        
        private System.Threading.SendOrPostCallback SellerReverseDisputeOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendInvoiceOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetCartOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetMessagePreferencesOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetNotificationPreferencesOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetPictureManagerDetailsOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetPromotionalSaleOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetPromotionalSaleListingsOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetReturnURLOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetShippingDiscountProfilesOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetStoreOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetStoreCategoriesOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetStoreCustomPageOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetStorePreferencesOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetTaxTableOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetUserNotesOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetUserPreferencesOperationCompleted;
        
        private System.Threading.SendOrPostCallback UploadSiteHostedPicturesOperationCompleted;
        
        private System.Threading.SendOrPostCallback ValidateChallengeInputOperationCompleted;
        
        private System.Threading.SendOrPostCallback ValidateTestUserRegistrationOperationCompleted;
        
        private System.Threading.SendOrPostCallback VeROReportItemsOperationCompleted;
        
        private System.Threading.SendOrPostCallback VerifyAddItemOperationCompleted;
        
        private System.Threading.SendOrPostCallback VerifyAddSecondChanceItemOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public eBayAPIInterfaceService() {
            this.Url = "https://api.ebay.com/wsapi";
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public CustomSecurityHeaderType RequesterCredentials {
            get {
                return this.requesterCredentialsField;
            }
            set {
                this.requesterCredentialsField = value;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event AddDisputeCompletedEventHandler AddDisputeCompleted;
        
        /// <remarks/>
        public event AddDisputeResponseCompletedEventHandler AddDisputeResponseCompleted;
        
        /// <remarks/>
        public event AddItemCompletedEventHandler AddItemCompleted;
        
        /// <remarks/>
        public event AddLiveAuctionItemCompletedEventHandler AddLiveAuctionItemCompleted;

        

        /// <remarks/>
        public event AddMemberMessageAAQToPartnerCompletedEventHandler AddMemberMessageAAQToPartnerCompleted;
        
        /// <remarks/>
        public event AddMemberMessageRTQCompletedEventHandler AddMemberMessageRTQCompleted;
        
        /// <remarks/>
        public event AddMemberMessagesAAQToBidderCompletedEventHandler AddMemberMessagesAAQToBidderCompleted;

        /// <remarks/>
        public event AddOrderCompletedEventHandler AddOrderCompleted;

        /// <remarks/>
        public event AddSecondChanceItemCompletedEventHandler AddSecondChanceItemCompleted;

        /// <remarks/>
        public event AddToItemDescriptionCompletedEventHandler AddToItemDescriptionCompleted;

        /// <remarks/>
        public event AddToWatchListCompletedEventHandler AddToWatchListCompleted;

        /// <remarks/>
        public event AddTransactionConfirmationItemCompletedEventHandler AddTransactionConfirmationItemCompleted;
        
        /// <remarks/>
        public event ApproveLiveAuctionBiddersCompletedEventHandler ApproveLiveAuctionBiddersCompleted;

        /// <remarks/>
        public event CompleteSaleCompletedEventHandler CompleteSaleCompleted;

        /// <remarks/>
        public event DeleteMyMessagesCompletedEventHandler DeleteMyMessagesCompleted;

        /// <remarks/>
        public event EndItemCompletedEventHandler EndItemCompleted;

        /// <remarks/>
        public event FetchTokenCompletedEventHandler FetchTokenCompleted;
        
        /// <remarks/>
        public event GetAccountCompletedEventHandler GetAccountCompleted;

        /// <remarks/>
        public event GetAdFormatLeadsCompletedEventHandler GetAdFormatLeadsCompleted;
        
        /// <remarks/>
        public event GetAllBiddersCompletedEventHandler GetAllBiddersCompleted;
        
        /// <remarks/>
        public event GetApiAccessRulesCompletedEventHandler GetApiAccessRulesCompleted;
        
        /// <remarks/>
        public event GetAttributesCSCompletedEventHandler GetAttributesCSCompleted;
        
        /// <remarks/>
        public event GetAttributesXSLCompletedEventHandler GetAttributesXSLCompleted;
        
        /// <remarks/>
        public event GetBestOffersCompletedEventHandler GetBestOffersCompleted;
        
        /// <remarks/>
        public event GetBidderListCompletedEventHandler GetBidderListCompleted;

        /// <remarks/>
        public event GetCartCompletedEventHandler GetCartCompleted;
        
        /// <remarks/>
        public event GetCategoriesCompletedEventHandler GetCategoriesCompleted;
        
        /// <remarks/>
        public event GetCategory2CSCompletedEventHandler GetCategory2CSCompleted;
        
        /// <remarks/>
        public event GetCategoryFeaturesCompletedEventHandler GetCategoryFeaturesCompleted;

        /// <remarks/>
        public event GetCategoryListingsCompletedEventHandler GetCategoryListingsCompleted;

        /// <remarks/>
        public event GetCategoryMappingsCompletedEventHandler GetCategoryMappingsCompleted;

        /// <remarks/>
        public event GetCategorySpecificsCompletedEventHandler GetCategorySpecificsCompleted;

        /// <remarks/>
        public event GetChallengeTokenCompletedEventHandler GetChallengeTokenCompleted;
        
        /// <remarks/>
        public event GetCharitiesCompletedEventHandler GetCharitiesCompleted;

        /// <remarks/>
        public event GetContextualKeywordsCompletedEventHandler GetContextualKeywordsCompleted;

        /// <remarks/>
        public event GetCrossPromotionsCompletedEventHandler GetCrossPromotionsCompleted;

        /// <remarks/>
        public event GetDescriptionTemplatesCompletedEventHandler GetDescriptionTemplatesCompleted;

        /// <remarks/>
        public event GetDisputeCompletedEventHandler GetDisputeCompleted;
        
        /// <remarks/>
        public event GetExpressWishListCompletedEventHandler GetExpressWishListCompleted;
        
        /// <remarks/>
        public event GetFeedbackCompletedEventHandler GetFeedbackCompleted;
        
        /// <remarks/>
        public event GetHighBiddersCompletedEventHandler GetHighBiddersCompleted;
        
        /// <remarks/>
        public event GetItemCompletedEventHandler GetItemCompleted;
        
        /// <remarks/>
        public event GetItemRecommendationsCompletedEventHandler GetItemRecommendationsCompleted;
        
        /// <remarks/>
        public event GetItemShippingCompletedEventHandler GetItemShippingCompleted;

        /// <remarks/>
        public event GetItemTransactionsCompletedEventHandler GetItemTransactionsCompleted;
        
        /// <remarks/>
        public event GetItemsAwaitingFeedbackCompletedEventHandler GetItemsAwaitingFeedbackCompleted;
        
        /// <remarks/>
        public event GetLiveAuctionBiddersCompletedEventHandler GetLiveAuctionBiddersCompleted;

        /// <remarks/>
        public event GetLiveAuctionCatalogDetailsCompletedEventHandler GetLiveAuctionCatalogDetailsCompleted;


        /// <remarks/>
        public event GetMemberMessagesCompletedEventHandler GetMemberMessagesCompleted;

        /// <remarks/>
        public event GetMessagePreferencesCompletedEventHandler GetMessagePreferencesCompleted;
        
        /// <remarks/>
        public event GetMyMessagesCompletedEventHandler GetMyMessagesCompleted;
        
        /// <remarks/>
        public event GetMyeBayBuyingCompletedEventHandler GetMyeBayBuyingCompleted;
        
        /// <remarks/>
        public event GetMyeBayRemindersCompletedEventHandler GetMyeBayRemindersCompleted;
        
        /// <remarks/>
        public event GetMyeBaySellingCompletedEventHandler GetMyeBaySellingCompleted;
        
        /// <remarks/>
        public event GetNotificationPreferencesCompletedEventHandler GetNotificationPreferencesCompleted;

        /// <remarks/>
        public event GetNotificationsUsageCompletedEventHandler GetNotificationsUsageCompleted;

        /// <remarks/>
        public event GetOrderTransactionsCompletedEventHandler GetOrderTransactionsCompleted;
        
        /// <remarks/>
        public event GetOrdersCompletedEventHandler GetOrdersCompleted;
        
        /// <remarks/>
        public event GetPictureManagerDetailsCompletedEventHandler GetPictureManagerDetailsCompleted;

        /// <remarks/>
        public event GetPictureManagerOptionsCompletedEventHandler GetPictureManagerOptionsCompleted;

        /// <remarks/>
        public event GetPopularKeywordsCompletedEventHandler GetPopularKeywordsCompleted;
        
        /// <remarks/>
        public event GetProductFamilyMembersCompletedEventHandler GetProductFamilyMembersCompleted;
        
        /// <remarks/>
        public event GetProductFinderCompletedEventHandler GetProductFinderCompleted;
        
        /// <remarks/>
        public event GetProductFinderXSLCompletedEventHandler GetProductFinderXSLCompleted;
        
        /// <remarks/>
        public event GetProductSearchPageCompletedEventHandler GetProductSearchPageCompleted;
        
        /// <remarks/>
        public event GetProductSearchResultsCompletedEventHandler GetProductSearchResultsCompleted;
        
        /// <remarks/>
        public event GetProductSellingPagesCompletedEventHandler GetProductSellingPagesCompleted;
        
        /// <remarks/>
        public event GetProductsCompletedEventHandler GetProductsCompleted;
        
        /// <remarks/>
        public event GetPromotionRulesCompletedEventHandler GetPromotionRulesCompleted;
        
        /// <remarks/>
        public event GetPromotionalSaleDetailsCompletedEventHandler GetPromotionalSaleDetailsCompleted;

        /// <remarks/>
        public event GetReturnURLCompletedEventHandler GetReturnURLCompleted;

        /// <remarks/>
        public event GetRuNameCompletedEventHandler GetRuNameCompleted;

        /// <remarks/>
        public event GetSearchResultsCompletedEventHandler GetSearchResultsCompleted;

        /// <remarks/>
        public event GetSearchResultsExpressCompletedEventHandler GetSearchResultsExpressCompleted;

        /// <remarks/>
        public event GetSellerEventsCompletedEventHandler GetSellerEventsCompleted;
        
        /// <remarks/>
        public event GetSellerListCompletedEventHandler GetSellerListCompleted;

        /// <remarks/>
        public event GetSellerPaymentsCompletedEventHandler GetSellerPaymentsCompleted;

        /// <remarks/>
        public event GetSellerTransactionsCompletedEventHandler GetSellerTransactionsCompleted;
        
        /// <remarks/>
        public event GetShippingDiscountProfilesCompletedEventHandler GetShippingDiscountProfilesCompleted;

        /// <remarks/>
        public event GetStoreCompletedEventHandler GetStoreCompleted;

        /// <remarks/>
        public event GetStoreCategoryUpdateStatusCompletedEventHandler GetStoreCategoryUpdateStatusCompleted;
        
        /// <remarks/>
        public event GetStoreCustomPageCompletedEventHandler GetStoreCustomPageCompleted;
        
        /// <remarks/>
        public event GetStoreOptionsCompletedEventHandler GetStoreOptionsCompleted;
        
        /// <remarks/>
        public event GetStorePreferencesCompletedEventHandler GetStorePreferencesCompleted;
        
        /// <remarks/>
        public event GetSuggestedCategoriesCompletedEventHandler GetSuggestedCategoriesCompleted;
        
        /// <remarks/>
        public event GetTaxTableCompletedEventHandler GetTaxTableCompleted;
        
        /// <remarks/>
        public event GetUserCompletedEventHandler GetUserCompleted;

        /// <remarks/>
        public event GetUserContactDetailsCompletedEventHandler GetUserContactDetailsCompleted;

        /// <remarks/>
        public event GetUserDisputesCompletedEventHandler GetUserDisputesCompleted;
        
        /// <remarks/>
        public event GetUserPreferencesCompletedEventHandler GetUserPreferencesCompleted;
        
        /// <remarks/>
        public event GetVeROReasonCodeDetailsCompletedEventHandler GetVeROReasonCodeDetailsCompleted;
        
        /// <remarks/>
        public event GetVeROReportStatusCompletedEventHandler GetVeROReportStatusCompleted;
        
        /// <remarks/>
        public event GetWantItNowPostCompletedEventHandler GetWantItNowPostCompleted;
        
        /// <remarks/>
        public event GetWantItNowSearchResultsCompletedEventHandler GetWantItNowSearchResultsCompleted;
        
        /// <remarks/>
        public event GeteBayDetailsCompletedEventHandler GeteBayDetailsCompleted;
        
        /// <remarks/>
        public event GeteBayOfficialTimeCompletedEventHandler GeteBayOfficialTimeCompleted;
        
        /// <remarks/>
        public event IssueRefundCompletedEventHandler IssueRefundCompleted;
        
        /// <remarks/>
        public event LeaveFeedbackCompletedEventHandler LeaveFeedbackCompleted;
        
        /// <remarks/>
        public event PlaceOfferCompletedEventHandler PlaceOfferCompleted;

        /// <remarks/>
        public event RelistItemCompletedEventHandler RelistItemCompleted;

        /// <remarks/>
        public event RemoveFromWatchListCompletedEventHandler RemoveFromWatchListCompleted;

        /// <remarks/>
        public event RespondToBestOfferCompletedEventHandler RespondToBestOfferCompleted;

        /// <remarks/>
        public event RespondToFeedbackCompletedEventHandler RespondToFeedbackCompleted;

        /// <remarks/>
        public event RespondToWantItNowPostCompletedEventHandler RespondToWantItNowPostCompleted;
        
        /// <remarks/>
        public event ReviseCheckoutStatusCompletedEventHandler ReviseCheckoutStatusCompleted;
        
        /// <remarks/>
        public event ReviseItemCompletedEventHandler ReviseItemCompleted;
        
        /// <remarks/>
        public event ReviseLiveAuctionItemCompletedEventHandler ReviseLiveAuctionItemCompleted;
        
        /// <remarks/>
        public event ReviseMyMessagesCompletedEventHandler ReviseMyMessagesCompleted;
        
        /// <remarks/>
        public event ReviseMyMessagesFoldersCompletedEventHandler ReviseMyMessagesFoldersCompleted;

        /// <remarks/>
        public event SellerReverseDisputeCompletedEventHandler SellerReverseDisputeCompleted;

        /// <remarks/>
        public event SendInvoiceCompletedEventHandler SendInvoiceCompleted;

        /// <remarks/>
        public event SetCartCompletedEventHandler SetCartCompleted;
        
        /// <remarks/>
        public event SetMessagePreferencesCompletedEventHandler SetMessagePreferencesCompleted;
        
        /// <remarks/>
        public event SetNotificationPreferencesCompletedEventHandler SetNotificationPreferencesCompleted;
        
        /// <remarks/>
        public event SetPictureManagerDetailsCompletedEventHandler SetPictureManagerDetailsCompleted;

        /// <remarks/>
        public event SetPromotionalSaleCompletedEventHandler SetPromotionalSaleCompleted;

        /// <remarks/>
        public event SetPromotionalSaleListingsCompletedEventHandler SetPromotionalSaleListingsCompleted;

        /// <remarks/>
        public event SetReturnURLCompletedEventHandler SetReturnURLCompleted;

        /// <remarks/>
        public event SetShippingDiscountProfilesCompletedEventHandler SetShippingDiscountProfilesCompleted;

        /// <remarks/>
        public event SetStoreCompletedEventHandler SetStoreCompleted;

        /// <remarks/>
        public event SetStoreCategoriesCompletedEventHandler SetStoreCategoriesCompleted;

        /// <remarks/>
        public event SetStoreCustomPageCompletedEventHandler SetStoreCustomPageCompleted;

        /// <remarks/>
        public event SetStorePreferencesCompletedEventHandler SetStorePreferencesCompleted;

        /// <remarks/>
        public event SetTaxTableCompletedEventHandler SetTaxTableCompleted;

        /// <remarks/>
        public event SetUserNotesCompletedEventHandler SetUserNotesCompleted;
        
        /// <remarks/>
        public event SetUserPreferencesCompletedEventHandler SetUserPreferencesCompleted;
        
        /// <remarks/>
        public event UploadSiteHostedPicturesCompletedEventHandler UploadSiteHostedPicturesCompleted;
        
        /// <remarks/>
        public event ValidateChallengeInputCompletedEventHandler ValidateChallengeInputCompleted;
        
        /// <remarks/>
        public event ValidateTestUserRegistrationCompletedEventHandler ValidateTestUserRegistrationCompleted;
        
        /// <remarks/>
        public event VeROReportItemsCompletedEventHandler VeROReportItemsCompleted;
        
        /// <remarks/>
        public event VerifyAddItemCompletedEventHandler VerifyAddItemCompleted;

        /// <remarks/>
        public event VerifyAddSecondChanceItemCompletedEventHandler VerifyAddSecondChanceItemCompleted;

        
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("AddDisputeResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public AddDisputeResponseType AddDispute([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] AddDisputeRequestType AddDisputeRequest) {
            object[] results = this.Invoke("AddDispute", new object[] {
                        AddDisputeRequest});
            return ((AddDisputeResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void AddDisputeAsync(AddDisputeRequestType AddDisputeRequest) {
            this.AddDisputeAsync(AddDisputeRequest, null);
        }
        
        /// <remarks/>
        public void AddDisputeAsync(AddDisputeRequestType AddDisputeRequest, object userState) {
            if ((this.AddDisputeOperationCompleted == null)) {
                this.AddDisputeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddDisputeOperationCompleted);
            }
            this.InvokeAsync("AddDispute", new object[] {
                        AddDisputeRequest}, this.AddDisputeOperationCompleted, userState);
        }
        
        private void OnAddDisputeOperationCompleted(object arg) {
            if ((this.AddDisputeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddDisputeCompleted(this, new AddDisputeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("AddDisputeResponseResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public AddDisputeResponseResponseType AddDisputeResponse([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] AddDisputeResponseRequestType AddDisputeResponseRequest) {
            object[] results = this.Invoke("AddDisputeResponse", new object[] {
                        AddDisputeResponseRequest});
            return ((AddDisputeResponseResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void AddDisputeResponseAsync(AddDisputeResponseRequestType AddDisputeResponseRequest) {
            this.AddDisputeResponseAsync(AddDisputeResponseRequest, null);
        }
        
        /// <remarks/>
        public void AddDisputeResponseAsync(AddDisputeResponseRequestType AddDisputeResponseRequest, object userState) {
            if ((this.AddDisputeResponseOperationCompleted == null)) {
                this.AddDisputeResponseOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddDisputeResponseOperationCompleted);
            }
            this.InvokeAsync("AddDisputeResponse", new object[] {
                        AddDisputeResponseRequest}, this.AddDisputeResponseOperationCompleted, userState);
        }
        
        private void OnAddDisputeResponseOperationCompleted(object arg) {
            if ((this.AddDisputeResponseCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddDisputeResponseCompleted(this, new AddDisputeResponseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("AddItemResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public AddItemResponseType AddItem([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] AddItemRequestType AddItemRequest) {
            object[] results = this.Invoke("AddItem", new object[] {
                        AddItemRequest});
            return ((AddItemResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void AddItemAsync(AddItemRequestType AddItemRequest) {
            this.AddItemAsync(AddItemRequest, null);
        }
        
        /// <remarks/>
        public void AddItemAsync(AddItemRequestType AddItemRequest, object userState) {
            if ((this.AddItemOperationCompleted == null)) {
                this.AddItemOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddItemOperationCompleted);
            }
            this.InvokeAsync("AddItem", new object[] {
                        AddItemRequest}, this.AddItemOperationCompleted, userState);
        }
        
        private void OnAddItemOperationCompleted(object arg) {
            if ((this.AddItemCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddItemCompleted(this, new AddItemCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("AddLiveAuctionItemResponse", Namespace="urn:ebay:apis:eBLBaseComponents")]
        public AddLiveAuctionItemResponseType AddLiveAuctionItem([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")] AddLiveAuctionItemRequestType AddLiveAuctionItemRequest) {
            object[] results = this.Invoke("AddLiveAuctionItem", new object[] {
                        AddLiveAuctionItemRequest});
            return ((AddLiveAuctionItemResponseType)(results[0]));
        }
        
        /// <remarks/>
        public void AddLiveAuctionItemAsync(AddLiveAuctionItemRequestType AddLiveAuctionItemRequest) {
            this.AddLiveAuctionItemAsync(AddLiveAuctionItemRequest, null);
        }
        
        /// <remarks/>
        public void AddLiveAuctionItemAsync(AddLiveAuctionItemRequestType AddLiveAuctionItemRequest, object userState) {
            if ((this.AddLiveAuctionItemOperationCompleted == null)) {
                this.AddLiveAuctionItemOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddLiveAuctionItemOperationCompleted);
            }
            this.InvokeAsync("AddLiveAuctionItem", new object[] {
                        AddLiveAuctionItemRequest}, this.AddLiveAuctionItemOperationCompleted, userState);
        }
    }
}
