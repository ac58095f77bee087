/*
 * Supplies the help carousel's pages to a ViewPager. InstantiateItem inflates a
 * TaggerPromoItemView, writes the item number from the list into it, chooses its image, title and
 * text by position (and, for position 1, by whether the application is branded), adds it to the
 * container and returns it as the page key. IsViewFromObject and DestroyItem rely on that key
 * being the page view itself.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager.Widget;
using Renmevik.Application.EasyCaptureBase.Resources;

namespace Renmevik.Application.EasyCapture
{
    public class TaggerPromoPagerAdapter : PagerAdapter
    {

        #region Variables
        /// <summary>
        /// The same list instance the activity built, not a copy; Count and the item number text
        /// read it.
        /// </summary>
        List<int> m_items;
        #endregion

        #region Constructors
        public TaggerPromoPagerAdapter (List<int> items)
        {
            m_items = items;
        }

        protected TaggerPromoPagerAdapter (IntPtr javaReference, JniHandleOwnership transfer)
            : base (javaReference, transfer)
        {
        }

        #endregion

        #region Methods
        public override Java.Lang.Object InstantiateItem (ViewGroup container, int position)
        {
            // The using blocks release the C# wrapper objects once the values are set; the
            // inflated views stay in the page.
            using(var inflater = (LayoutInflater)container.Context.GetSystemService ("layout_inflater"))
            {
                // Inflated without attaching, because the view is added to the container
                // explicitly further down.
                var view = inflater.Inflate(Resource.Layout.TaggerPromoItemView, container, false);
                using (var itemCountText = view.FindViewById<TextView>(Resource.Id.TaggerPromoItemView_ItemCountText))
                {
                    if (itemCountText != null)
                        itemCountText.Text = m_items[position].ToString();
                }

                using (var taggerImage = view.FindViewById<ImageView>(Resource.Id.TaggerPromoItemView_TaggerImage))
                using (var taggerTitle = view.FindViewById<TextView>(Resource.Id.TaggerPromoItemView_TaggerTitle))
                using (var taggerText = view.FindViewById<TextView>(Resource.Id.TaggerPromoItemView_TaggerText))
                {
                	if (taggerImage != null && taggerTitle != null && taggerText != null)
                	{
                        // Content is chosen by position. When branded there are only positions 0
                        // and 1, so positions 2 and 3 are reached only in the four-page list.
                        if (position == 3)
                        {
                            taggerImage.SetImageResource (Resource.Drawable.AndroidPromo4);
                            taggerTitle.Text = EasyCaptureStrings.IDS_TAGGER_PROMO_TITLE4;
                            taggerText.Text = EasyCaptureStrings.IDS_TAGGER_PROMO_TEXT4;
                        }
                        else if (position == 2)
                        {
                            taggerImage.SetImageResource (Resource.Drawable.AndroidPromo3);
                            taggerTitle.Text = EasyCaptureStrings.IDS_TAGGER_PROMO_TITLE3;
                            taggerText.Text = EasyCaptureStrings.IDS_TAGGER_PROMO_TEXT3;
                        }
                        else if (position == 1)
                        {
                            // When branded, the second page is the list's item 4, so it gets the
                            // fourth promo's content. This keeps the image and text consistent
                            // with the number shown.
                            if (((RenmevikExpressApplication)((Activity)container.Context).Application).ApplicationConfiguration.IsBranded)
                            {
                                taggerImage.SetImageResource (Resource.Drawable.AndroidPromo4);
                                taggerTitle.Text = EasyCaptureStrings.IDS_TAGGER_PROMO_TITLE4;
                                taggerText.Text = EasyCaptureStrings.IDS_TAGGER_PROMO_TEXT4;
                            }
                            else
                            {
                                taggerImage.SetImageResource (Resource.Drawable.AndroidPromo2);
                                taggerTitle.Text = EasyCaptureStrings.IDS_TAGGER_PROMO_TITLE2;
                                taggerText.Text = EasyCaptureStrings.IDS_TAGGER_PROMO_TEXT2;
                            }
                        }
                        else
                        {
                            taggerImage.SetImageResource (Resource.Drawable.AndroidPromo1);
                            taggerTitle.Text = EasyCaptureStrings.IDS_TAGGER_PROMO_TITLE1;
                            taggerText.Text = EasyCaptureStrings.IDS_TAGGER_PROMO_TEXT1;
                        }
                    }
                }

                container.AddView(view);

                // The page view itself is returned as the key object that IsViewFromObject and
                // DestroyItem receive.
                return view;
            }
        }

        public override int Count
        {
            get
            {
                return m_items.Count;
            }
        }

        public override Boolean IsViewFromObject(Android.Views.View view, Java.Lang.Object objectValue)
        {
            var viewObject = objectValue as Android.Views.View;
            // A page matches only when the key object is that same view.
            return viewObject != null && view == viewObject;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue)
        {
            var viewObject = objectValue as Android.Views.View;
            if (viewObject != null)
            {
                // Removes the page view added in InstantiateItem; keys that are not views are
                // ignored.
                container.RemoveView (viewObject);
            }
        }

        #endregion
    }
}
