/*
 * Bootstraps the Windows Phone application. The constructor hooks the unhandled-exception handler,
 * turns on the frame-rate counter when a debugger is attached, and then builds the root
 * PhoneApplicationFrame. The frame becomes the RootVisual only after its first navigation, and the
 * one-shot Navigated handler then detaches itself. The lifecycle handlers are empty, and both
 * failure handlers only break into an attached debugger.
 */
using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace BrasaVex.QQ.Helper.MBK.WP7
{
    public partial class App : Application
    {
        /// <summary>
        /// 提供对 WP7 应用程序根框架的轻松访问。
        /// </summary>
        /// <returns>WP7 应用程序的根框架。</returns>
        public PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public App()
        {
            // 未捕获的异常处理程序
            UnhandledException += Application_UnhandledException;

            // 标准 WP7 初始化
            if (Debugger.IsAttached)
            {
                // 在调试模式下显示当前帧速
                Application.Current.Host.Settings.EnableFrameRateCounter = true;
            }

            InitializeComponent();
            // Builds RootFrame, which is not displayed until the first page has navigated.
            InitializePhoneApplication();
        }

        // 应用程序启动(例如：从“开始”菜单启动)时执行的代码
        // 1)此代码在重新激活应用程序时不执行
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
        }

        // 应用程序激活(被切换到前台)时执行的代码
        // 1)此代码在首次启动应用程序时不执行
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
        }

        // 应用程序被停用(发送到后台)时执行的代码
        // 1)此代码在应用程序关闭时不执行
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
        }

        // 应用程序关闭(例如：用户点击“后退”)时执行的代码
        // 1)此代码在应用程序停用时不执行
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
        }

        // 导航失败时执行的代码
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            // Without a debugger attached this handler does nothing, so the failed navigation is
            // not reported any other way.
            if (Debugger.IsAttached)
            {
                // 有导航失败时导致中断
                Debugger.Break();
            }
        }

        // 出现未处理的异常时执行的代码
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // e.Handled is not set here, so outside the debugger the exception stays unhandled.
            if (Debugger.IsAttached)
            {
                // 出现未处理异常时导致中断
                Debugger.Break();
            }
        }

        #region 初始化 WP7 应用程序

        // 避免双重初始化
        private bool phoneApplicationInitialized = false;

        // 请勿向此方法中添加任何其他代码
        private void InitializePhoneApplication()
        {
            // Guard flag so a second call cannot create a second frame or attach the handlers
            // twice.
            if (phoneApplicationInitialized)
                return;

            // 创建框架，但不将它设置为 RootVisual; 这允许启动画面保持活动状态。
            RootFrame = new PhoneApplicationFrame();
            // CompleteInitializePhoneApplication removes this handler, so RootVisual is assigned
            // once, on the first navigation.
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // 处理导航故障
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            phoneApplicationInitialized = true;
        }

        // 请勿向此方法中添加任何其他代码
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // 设置根视觉效果以允许应用程序呈现
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // 删除此处理程序，因为已不再需要它
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        #endregion
    }
}
