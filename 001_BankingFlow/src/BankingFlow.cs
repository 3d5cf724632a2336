/*
 * Provides a lazily created shared settings object and a workflow activity that waits for the
 * CommandPressed event of BankingService.IATMController. The activity fixes the interface type and
 * event name in its constructor and blocks any later change to them. When the event arrives,
 * OnInvoked casts the event arguments and copies their Command and ForceError values into
 * dependency properties, where other workflow activities can bind to them.
 */
namespace BankingFlow {
    using System;
    
    
    public class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Stays null until the first read of DefaultInstance creates it.
        /// </summary>
        private static Settings defaultInstance;
        
        private static object syncObject = new object();
        
        public static Settings DefaultInstance {
            get {
                // Double-checked locking: the outer check skips the lock once the instance exists,
                // and the inner check stops two threads that both saw null from each creating a
                // separate instance.
                if (defaultInstance == null) {
                    lock (syncObject) {
                        if (defaultInstance == null) {
                            defaultInstance = new Settings();
                        }
                    }
                }
                return defaultInstance;
            }
        }
        
        public Settings() {
        }
    }
    
    [System.ComponentModel.ToolboxItemAttribute(typeof(System.Workflow.ComponentModel.Design.ActivityToolboxItem))]
    public class CommandPressed : System.Workflow.Activities.HandleExternalEventActivity {
        
        public CommandPressed() {
            // Both values are set through base because the overriding setters below throw, so this
            // constructor is the only place they are assigned.
            base.InterfaceType = typeof(BankingService.IATMController);
            base.EventName = "CommandPressed";
        }
        
        // Override the underlying InterfaceType property to set the attribute specific state
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]		
        [System.ComponentModel.Browsable(false)]
        public override global::System.Type InterfaceType {
            get {
                return base.InterfaceType;
            }
            set {
                // Any assignment fails, including one from workflow markup, so every
                // CommandPressed listens to the same interface event.
                throw new InvalidOperationException("Cannot set InterfaceType on a derived HandleExternalEventActivity.");
            }
        }
        
        // Override the underlying EventName property to set the attribute specific state		
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public override string EventName {
            get {
                return base.EventName;
            }
            set {
                throw new InvalidOperationException("Cannot set EventName on a derived HandleExternalEventActivity.");
            }
        }
        
        // Defined DependencyProperty to represent the Command property as a DependencyProperty
        public static System.Workflow.ComponentModel.DependencyProperty CommandProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Command", typeof(char), typeof(CommandPressed));
        
        // Defined DependencyProperty to represent the ForceError property as a DependencyProperty		
        public static System.Workflow.ComponentModel.DependencyProperty ForceErrorProperty = System.Workflow.ComponentModel.DependencyProperty.Register("ForceError", typeof(short), typeof(CommandPressed));
        
        // Point the attribute defined UI properties to the mapped DependencyProperty
        [System.Workflow.ComponentModel.Compiler.ValidationOption(System.Workflow.ComponentModel.Compiler.ValidationOption.Required)]
        public char Command {
            get {
                return ((char)(this.GetValue(CommandProperty)));
            }
            set {
                this.SetValue(CommandProperty, value);
            }
        }
		
        // Point the attribute defined UI properties to the mapped DependencyProperty		
        [System.Workflow.ComponentModel.Compiler.ValidationOption(System.Workflow.ComponentModel.Compiler.ValidationOption.Required)]
        public short ForceError {
            get {
                return ((short)(this.GetValue(ForceErrorProperty)));
            }
            set {
                this.SetValue(ForceErrorProperty, value);
            }
        }

		
        // Override OnInvoked to map the individual arguments to the activities properties
        protected override void OnInvoked(EventArgs e) {
            // The cast throws InvalidCastException if the event delivers arguments of any other
            // type.
            var args = (BankingService.CommandPressedEventArgs)e;
            // Copying into the dependency properties lets bound activities read the values after
            // this activity completes.
            this.Command = args.Command;
            this.ForceError = args.ForceError;
        }
    }
}
