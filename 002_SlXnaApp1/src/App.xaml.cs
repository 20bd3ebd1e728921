/*
 * Sets up the phone application for GamePage: it loads the XAML, which declares the shared
 * graphics device, builds the root frame, which becomes the RootVisual on its first Navigated
 * event, and makes the ContentManager that GamePage loads its textures and fonts with.
 */
using System.ComponentModel.Design;
using System.Windows;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Xna.Framework.Content;

namespace SlXnaApp1
{
    public partial class App : Application
    {
        /// <summary>
        /// 提供对电话应用程序的根框架的轻松访问。
        /// </summary>
        /// <returns>电话应用程序的根框架。</returns>
        public PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// GamePage 加载纹理和字体所用的内容管理器(Content 文件夹)。
        /// </summary>
        public ContentManager Content { get; private set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public App()
        {
            // 标准 Silverlight 初始化
            InitializeComponent();

            // 特定于电话的初始化
            InitializePhoneApplication();

            // XNA 初始化
            Content = new ContentManager(new ServiceContainer(), "Content");
        }

        #region 电话应用程序初始化

        private void InitializePhoneApplication()
        {
            // 创建框架但先不要将它设置为 RootVisual
            RootFrame = new PhoneApplicationFrame();
            RootFrame.Navigated += CompleteInitializePhoneApplication;
        }

        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // 设置根视觉对象以允许应用程序呈现
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // 移除此处理程序，因为它不再需要
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        #endregion
    }
}
