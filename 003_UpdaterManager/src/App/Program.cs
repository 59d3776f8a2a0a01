/*
 * Starts the Windows Forms program and builds its main window through a Unity container.
 * CreateMainView registers the model as one shared instance, the presenter as an instance wrapped
 * around the window, and the services, update file list and controller as types. It then resolves
 * the controller and gives it to the window. Next it loads the newest update package and the saved
 * player list, and returns the window for Application.Run.
 */
using System;
using System.Windows.Forms;
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using Updater.Manager.App;
using Updater.Manager.Classes;
using Updater.Manager.Interfaces;
using Updater.Manager.Views;
using Updater.Utilities;

namespace Updater.Manager
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(CreateMainView());
        }

        /// <summary>
        /// Joins the model, presenter, controller and services in a container and shows the saved
        /// list and the newest update package in the main window.
        /// </summary>
        public static MainView CreateMainView()
        {
            var view = new MainView();
            var container = new UnityContainer();
            // With a container-controlled lifetime, every resolve of IModel returns the same
            // object, so the model resolved below is the one the container hands to any type that
            // asks for IModel.
            container.RegisterType<IModel, Model>(new ContainerControlledLifetimeManager());
            container.RegisterInstance<IPresenter>(new WinFormsPresenter(view));
            container.RegisterType<IPingService, PingService>();
            // The update package list is built with the Updates folder beside the program as its
            // constructor argument.
            container.RegisterType<IUpdateFileList, UpdateFileList>(new InjectionConstructor(Utils.UpdatesPath));
            container.RegisterType<IStatusService, StatusService>();
            container.RegisterType<IUpdateLog, UpdateLog>();
            container.RegisterType<IUpdateMonitor, UpdateMonitor>();
            container.RegisterType<IController, Controller>();

            var controller = container.Resolve<IController>();
            var model = container.Resolve<IModel>();
            view.Controller = controller;
            controller.InitializeUpdateFile();
            controller.LoadPlayerList(model.PlayerList);
            return view;
        }
    }
}
