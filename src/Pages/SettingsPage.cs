/*
 * Builds the settings screen as one TableView section of four tappable SViewCells: device name,
 * pen stroke width, start page and app info. The first three show a value from SettingsViewModel.
 * That value is passed once at construction and then kept current by binding the cell's Detail
 * label to the same view model property. Taps hand off to async view model methods. Each time the
 * page appears, it asks the view model to refresh the stroke width and start page.
 */
using System;
using Plugin.Settings;
using FenneMex.Utils;
using FenneMex.ViewModels;
using FenneMex.Views;
using Xamarin.Forms;

namespace FenneMex.Pages
{
    public class SettingsPage : BasePage
    {
        const string deviceCellImageUrl = "ic_smartphone.png";
        const string deviceCellTitle = "Nome del dispositivo";

        const string penStrokeWidthCellImageUrl = "ic_pen.png";
        const string penStrokeWidthCellTitle = "Spessore del tratto";

        const string startCustomPageCellImageUrl = "ic_custom_home.png";
        const string startCustomPageCellTitle = "Pagina d'avvio";

        const string infoAppCellImageUrl = "ic_info.png";
        const string infoAppCellTitle = "Informazioni";
        const string infoAppCellDetail = "Informazioni sull'applicazione";

        /// <summary>
        /// Cast from BindingContext on each access; the constructor assigns it first, before any
        /// cell reads a value.
        /// </summary>
        SettingsViewModel ViewModel => BindingContext as SettingsViewModel;
        public SettingsPage()
        {
            BindingContext = new SettingsViewModel();
            BackgroundColor = Color.White;
            Title = "Impostazioni";

            Grid mainGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            TableView tableView = new TableView
            {
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.Start,
                RowHeight = 60,
                Intent = TableIntent.Settings
            };

            TableRoot tableRoot = new TableRoot();

            var tableSection = new TableSection();

            // The constructor argument gives the first text, and the binding keeps it in step
            // afterwards; nameof keeps the binding path equal to the property name if the property
            // is renamed.
            var deviceCell = new SViewCell(deviceCellImageUrl, deviceCellTitle, ViewModel.DeviceName);
            deviceCell.Detail.SetBinding(Label.TextProperty, nameof(ViewModel.DeviceName));
            deviceCell.Tapped += async (s, e) => await ViewModel.ChangeDeviceName();

            var penStrokeWidthCell = new SViewCell(
                penStrokeWidthCellImageUrl, 
                penStrokeWidthCellTitle, 
                ViewModel.PenStrokeWidth.ToString());
            // The initial text uses ToString on the width, and the binding converts later width
            // values to text for the label.
            penStrokeWidthCell.Detail.SetBinding(Label.TextProperty, nameof(ViewModel.PenStrokeWidth));
            penStrokeWidthCell.AutomationId = "PenStrokeSetting";
            penStrokeWidthCell.Tapped += async (s, e) => await ViewModel.ChangePenStrokeWidth();

            var startPageCell = new SViewCell(startCustomPageCellImageUrl, startCustomPageCellTitle, ViewModel.StartPage);
            startPageCell.Detail.SetBinding(Label.TextProperty, nameof(ViewModel.StartPage));
            startPageCell.Tapped += async (s, e) => await ViewModel.ChangeStartCustomPage();

            var infoAppCell = new SViewCell(infoAppCellImageUrl, infoAppCellTitle, infoAppCellDetail);
            infoAppCell.Tapped += async (s, e) => await ViewModel.OpenInfoAppPage();

            tableSection.Add(deviceCell);
            tableSection.Add(penStrokeWidthCell);
            tableSection.Add(startPageCell);
            tableSection.Add(infoAppCell);

            tableRoot.Add(tableSection);
            tableView.Root = tableRoot;
            mainGrid.Children.Add(tableView);
            Content = mainGrid;
        }

        /// <summary>
        /// Runs on every appearance, so values changed while another page was on top can show once
        /// this page returns.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModel.UpdateStrokeWidth();
            ViewModel.UpdateCustomStartPage();
        }
    }
}
