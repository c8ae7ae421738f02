namespace CalriNo.LECCommonLib
{
    /// <summary>
    /// Despite the name, these are sequential numbers, not bit flags. lf_MOTF is 1 and
    /// lf_DEVICEBROWSING is 2, so OR-ing them gives 3, which is lf_3DGUI. Test each flag by
    /// equality and keep a set of them in a collection. Zero is lf_EMBEDDEDGUI, the entry whose
    /// comment warns that it skips compatibility verification, so an uninitialized variable of this
    /// type selects it; always assign a value explicitly. New flags take the next number after 29,
    /// and existing numbers must not change.
    /// </summary>
    public enum LECLicenseFlag
    {
        // GUID pairs for Object controls.  Structure will be 'variable name', 
        // GUID. Updated on 7-9-2007 with GUID's asking for both the object and 
        // property controls to be present before they are enabled.

        //
        // EMBEDDEDGUI controls the ignoring of verifications of firmware and software to determine
        // compatibility.  As a result it can CRASH the driver and harware (no dog barking, etc. as a warning).
        // This should be an internal only option and not published both via work scopes.
        //
        lf_EMBEDDEDGUI                       =  0, 

        // {4159F9D8-FF32-4f69-9D71-9F7FC0AEE150}
        // MOTF
        // Used for controlling if MOTF is available at run time.  No GUID since the UI interface for
        // msMotfProperty and tMOTFSpeed is MOTFProperty user control.  This also impacts performance
        // globals and thus has to be both in DisplayWinLaseSystem so that the performance globals can be set
        // host side and not just device side.
        //
        lf_MOTF                              =  1, 

        // {3ADDD8C8-CACE-4078-BB20-DCBCE603ED34}
        // DEVICEBROWSING
        // Used for controlling if the user interface elements of system properties, usb manager, ping, properties, and
        // any control or button that is asking for device information (IP, friendly name, simulated, etc.).  This does not
        // control whether the information can be read or not, just whether or not the information gets presented.
        // This does include whether the user can cycle between multiple presentations.
        // Applied to lens properties, laser properties, underlying properties of motion control and the 
        // remote the option to open and close ports.
        //
        lf_DEVICEBROWSING                    =  2, 

        // {9AAFCCBD-4B65-41a2-B7F5-03257B7C33CC}
        // Enables 3D tab user interface element.  Also makes available the Zmove command directly.
        // Configuration Required.
        //
        lf_3DGUI                             =  3, 
        
        // {CCCD86B0-3ECF-4b7b-A66F-B3448E2D0493} 
        // Enables the Translation Manger, available under Job Properties and Object Properties dialogs.
        lf_TRANSLATIONMANAGER                =  4, 

        // {620AA40A-B4F4-4338-9973-888064AD1242} - *1
        // Enables Variables tab in the properties of a text object so that users can have variable text strings.
        lf_VARIABLESTRINGS                   =  5,
        
        // {BAAD42EF-0169-48b9-833F-16166B7CCB6F}
        // Enables 10 us advanced driver performance capability.  Impacts the DLL and driver configuration.  Controlled in
        // DisplayWinLaseSystem so that the licensing is not just client side.  Limits mark and jump speeds to 3000 mm/sec.
        //
        lf_10US                              =  6, 
        
        // {B7E7CC1A-2285-4084-AF24-3C322FDA57CF}
        // Controls the lens List property which allows users to edit the ini file where lens configurations are stored.
        // Available under Configuration Editor via the Edit button.
        lf_EDITLENSCONFIG                    =  7, 
        
        // {05EE74CF-456D-437b-90A6-52C7D34A8FD7}
        // Enables z-axis colors CRASH!!!.
        //
        lf_ZAXISCORRECTION                   =  8, 

        // {D8A7C217-C266-45fd-9A91-3A8828830E1D}
        // Used for potentially implmenting a custom use of the object reflection file like functions.
        // Configuration Required.
        //
        lf_CORRGRIDFUNCTIONS                 =  9, 
        
        // {5C648C1E-7866-48ce-B41C-110CE214D477}
        // Controls 'hard lock checks' and performs a 10 minute counter down once not present and then ShutdownApplication calls.
        // Not currently implemented.
        //
        lf_STANDALONE                        =  10, 
        
        // {CBC0D4AA-A64C-4bc9-A2EB-5DC53F384EFD}
        // Controls the ability to open a job file.
        lf_OPENJOB                           =  11, 
        
        // {0C902304-2CEA-4d47-9FEA-A2BB53DE8BE6}
        // Controls the ability to save a job file.
        lf_SAVEJOB                           =  12, 
        
        // {00AFB4FA-70F0-4926-9470-2D389D8D4B50}
        // Controls the ability to execute a job file.
        lf_EXECUTEJOB                        =  13, 
        
        // {C1EFA1F8-A92E-4a32-A49E-A9530D7E9537}
        // Controls the ability to export graphics from BMP to VO files.  DXF, EPS, HPGL, AI, and CDR can not be exported
        // as vector objects, only MCL and EMF are currently acceptable output formats.
        //
        lf_EXPORTGRAPHICS                    =  14, 
        
        // {8F17F0D0-BFF1-47ea-A842-BDB7A2A25351}
        // Controls the ability to edit the configuration file for the Motion Control system which controls the appearance
        // in Configuration Editor only and ability to save the configuration file with any unique changes.
        //
        lf_EDITLASERCONFIG                   =  15, 
        
        // {7B65D5A8-7948-4ee2-8DE7-AB80B14D3305}
        // Controls the ability to have object line groupings (Multiple Mark Style Sets) greater than 1.  An object that is grouped to 50 lines
        // is 50 passes. Configuration required.
        //
        lf_PASSES_UNLIMITED                  =  16, 
        
        // {EE51D47D-B20F-4fc6-BE45-65C5B03DE704}
        // Controls the required validation of the 3D vector objects (tMclGraphic, tDxfGraphic).   Unlicensed objects simply have their expansion
        // removed until execution which usually results in a invalid job file that can not be executed (no geometry is generated when you cook a file).
        //
        lf_VECTOR_OBJECTS                    =  17, 
        
        // {3C656520-6944-459c-B6A5-F7ADCF90E068}
        // Controls the ability to execute the application without user interaction.  Configuration Required.
        // This should be an internal only option and not published at two locations.
        //
        lf_AUTOMATION                        =  18, 
                
        // {C6A350F8-3FA0-4d0a-BD73-2C54DB804502}
        // Controls the liceensing of the handling of vector graphics upon loading, this is where validation of maximum number of vectors,
        // line (Total), etc occurs.
        //
        lf_IMPORTGRAPHICS                    =  19, 
        
        // {0361E61C-EC94-484e-AEA3-4B66217E3F9F}
        // Enables the document editing tile on the vector objects dialog.  This handles licensing both client side on the UI but also server side
        // on the Transform message.  An unlicensed transform fails at the DLL without error.  However VerifyVectorLicensing should already have
        // caught this upon loading so this is really protection from a purposefully hacked client.
        //
        lf_VECTORNODEEDITING                 =  20, 
        
        // {1F7CFE32-51A4-4a42-9F37-AA8A59DEA948}
        // Controls the ability to operate in LayerMode versus MCLZERO Mode.  Impacts only the application druring a file save.
        lf_LAYERS                            =   21, 
        
        // {E596CBE1-368B-4015-8A16-B3FE1F3DF3BB}
        // Controls the ability to have object grouping be > 1.  This is similar to lf_PASSES_UNLIMITED.
        lf_OBJECTGROUPS                      =  22,
        
        // Controls whether or not the remote PC APIs are available. If not licensed the port will automatically close.
        lf_REMOTEAPI_PC                      =  23,

        // Controls whether or not external runner job start functionality is enabled
        lf_JOBSTANDALONEENABLED              =  24,

        // MOTION FEATURES
        // {023411AE-AB6F-4b84-934C-FE2CD7C47973}
        // Enable reading/writing and editing of a motion configuration file.
        //
        lf_EDITMOTIONCONFIG                  =  25,

        // {6E737635-784C-4bcf-8004-3535E0D51189}
        // Enable connecting to LEC motion (LEC_MD) dll.
        //
        lf_MOTION                            =  26,

        // {7BF74D97-EC06-4998-A9DA-D3F75CB2BFED}
        // Enable tiling for objects.
        lf_TILING                            =  27,

        // {58974B29-BC70-4412-A2AA-CEED2D4AF96B}
        // Enable step and repeat (aka x-motion) for objects.
        lf_MOTIONSTEPREPEAT                  =  28,

        // {7BAEB015-BE0B-4633-B786-1185D2CAF9CF}
        // Enable extended raster mode to allow two mark speeds on a raster line.  Enables the tRasterExMode, tDelayRecord, tDelayValue,
        // tRasterMode, O9Data1, O10Data7, tSecondMarkSpeed, tDwellTime0, tDwellTime1, tDwellTime2, tDwellTime3 and msMarkSpeed2 property on an
        // object when selected.
        lf_EXTENDEDRASTERMODE                =  29
    }
}
